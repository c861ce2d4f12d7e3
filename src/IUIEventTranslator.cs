using UnityEngine;

// Routes UI events and user input to the named view.
public interface IUIEventTranslator
{
    void sendEvent(string strViewName, string strEvent, Transform transformTar, object param, int pos, string sendType);
    void updateUIInputByUser(string strViewName, IUpdateControl updateTarget, object objValue);
}
