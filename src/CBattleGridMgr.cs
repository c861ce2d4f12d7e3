/*
 * Holds the CBattleGridField of the currently loaded battle scene, loaded by resource name through
 * CResourceManager. The single manager is created lazily under CRoot by getInstance.
 */
using UnityEngine;

public class CBattleGridMgr : MonoBehaviour
{
    private static CBattleGridMgr g_instance;
    CBattleGridField m_currentBattleGridField;
    public CBattleGridField getCurrentBattleGridField()
    {
        return m_currentBattleGridField;
    }
    public void loadBattleGridField(string strName)
    {
        // Asking again for the name of the current field skips the reload. A failed load keeps the
        // previous field.
        if (m_currentBattleGridField != null && m_currentBattleGridField.name == strName)
            return;
        GameObject scene = CResourceManager.getInstance().load(strName) as GameObject;
        if (scene != null)
        {
            m_currentBattleGridField = scene.GetComponent<CBattleGridField>();
        }
    }
    public static CBattleGridMgr getInstance()
    {
        if (g_instance == null)
        {
            GameObject obj = new GameObject(typeof(CBattleGridMgr).ToString());
            CRoot.AddChild(obj);
            g_instance = obj.AddComponent<CBattleGridMgr>();
        }
        return g_instance;
    }
}
