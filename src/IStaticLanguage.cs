// A widget whose text is looked up by a language key.
public interface IStaticLanguage
{
    string langKey { get; }
}
