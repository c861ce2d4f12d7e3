// A playable effect.
public interface IEffect
{
    void play();
    void stop();
    void resize(float size);
}
