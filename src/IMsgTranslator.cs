// Bridge from C# to the two Lua states (main and network).
public interface IMsgTranslator
{
    // Queued to the main Lua state.
    void passToMain(string strID, object param);
    // Dispatched to the main Lua state at once.
    void passToMainDirect(string strID, object param);
    // Queued to the network Lua state.
    void passToNet(string strID, object param);
}
