/*
 * Forwards messages between subsystems through two replaceable translators, one for logic and
 * network traffic and one for UI events. Each call is dropped silently until the matching create
 * method has supplied a translator, and release clears both along with the singleton.
 */
using UnityEngine;

public class CMessageTranslator
{
    private static CMessageTranslator g_instance;

    private IMsgTranslator luaMsgDispatch;  //与Logic子系统的沟通中介
    private IUIEventTranslator uiEventDispatch; //UI 与其他子系统的沟通中介

    /// <summary>
    /// Lazily creates one shared instance; after release the next call creates a new one with no
    /// translators set.
    /// </summary>
    public static CMessageTranslator getInstance()
    {
        if (g_instance == null)
        {
            g_instance = new CMessageTranslator();
        }
        return g_instance;
    }

    /// <summary>
    /// Replaces any earlier translator; passing null makes the pass methods do nothing.
    /// </summary>
    public void createLuaMsgDispatcher(IMsgTranslator translator)
    {
        luaMsgDispatch = translator;
    }

    public void passToMain(string strID, object param)
    {
        if (luaMsgDispatch != null)
            luaMsgDispatch.passToMain(strID, param);
    }

    public void passToMainDirect(string strID, object param = null)
    {
        if (luaMsgDispatch != null)
            luaMsgDispatch.passToMainDirect(strID, param);
    }

    public void passToNet(string strID, object param = null)
    {
        if (luaMsgDispatch != null)
            luaMsgDispatch.passToNet(strID, param);
    }

    public void createUIEventDispatcher(IUIEventTranslator translator)
    {
        uiEventDispatch = translator;
    }

    public void sendUIEvent(string strViewName, string strEvent, Transform transformTar, object param, int pos = 0, string sendType = "NET")
    {
        if (uiEventDispatch != null)
            uiEventDispatch.sendEvent(strViewName, strEvent, transformTar, param, pos, sendType);
    }

    public void updateUIInputByUser(string strViewName, IUpdateControl updateTarget, object objValue)
    {
        if (uiEventDispatch != null)
            uiEventDispatch.updateUIInputByUser(strViewName, updateTarget, objValue);
    }

    //释放资源
    public void release()
    {
        uiEventDispatch = null;
        luaMsgDispatch = null;
        g_instance = null;
    }
}
