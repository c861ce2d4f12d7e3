/*
 * Holds the serialized list filled by CViewManager.GenerateViewObjectList. On Start, it gives the
 * manager a per-entry copy, so runtime load state stays out of the stored entries. A null or empty
 * list yields null, which pauses the manager's passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneOcclusionGroup : MonoBehaviour 
{
    public List<BaseViewObject> m_lstViewObject = new List<BaseViewObject>();
	// Use this for initialization
	void Start () 
    {
        CViewManager.getInstance().setOcclusionViewList(copyViewObjectList());
	}

    public List<BaseViewObject> copyViewObjectList()
    {
        if (m_lstViewObject == null || m_lstViewObject.Count == 0)
        {
            return null;
        }
        List<BaseViewObject> viewlist = new List<BaseViewObject>();
        for (int i = 0; i < m_lstViewObject.Count; i++)
        {
            viewlist.Add(m_lstViewObject[i].copy());
        }

        return viewlist;
    }
}
