// 送往 Lua 的一次事件调用
public class LuaCall
{
    public string strEventID;
    public object oParams;
}
