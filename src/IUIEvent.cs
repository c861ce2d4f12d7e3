// A UI element bound to its owning view's refresher while the view lives.
public interface IUIEvent
{
    void setBaseRefresh(CBaseRefresh baseRefresh);
    void recoverObject();
}
