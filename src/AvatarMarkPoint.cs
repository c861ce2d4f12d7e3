/*
 * Tracks named attachment points on an avatar and the widget objects hung on them. Points are
 * stored as paths relative to the avatar. onAwake turns those paths into a dictionary, and
 * setModel binds each entry to a real child object. A "root" entry holds the avatar itself and
 * catches widgets aimed at unknown names. Each point keeps a size factor that scales its widgets'
 * particle start sizes (and, for root, their local scale), so that removal can undo it before the
 * object goes back to the resource manager. onAwake must run before any widget is added, and again
 * after release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResCRC;

[Serializable]
public class AvatarMarkPoint 
{
    /// <summary>
    /// Paths relative to the avatar, written by changeMarkPointToAbsPath and read by onAwake. The
    /// last segment of each path becomes the point's key, so two paths ending in the same name make
    /// onAwake throw.
    /// </summary>
    [UnityEngine.HideInInspector]
    public List<string> lstMarkPointAbsPath = new List<string>();
    /// <summary>
    /// Objects found by the last setModel call. setModel clears and refills this list, and
    /// changeMarkPointToAbsPath turns it back into paths.
    /// </summary>
    public List<GameObject> lstMarkPoint = new List<GameObject>();

    /// <summary>
    /// Model last accepted by setModel. getMarkPoint returns it when a name has no bound point.
    /// </summary>
    GameObject m_model;
    // dictionary, easy to find the point
    Dictionary<string, MarkPoint> m_dicMarkPoint = new Dictionary<string,MarkPoint>();

    /// <summary>
    /// One attachment point: its object, key, path and the widgets it owns. m_currentSize is the
    /// factor already applied to those widgets, so every later change is a ratio against it.
    /// </summary>
    private class MarkPoint
    {
        public GameObject point = null; 
        public string name = string.Empty;
        public string path = string.Empty;
        public List<GameObject> lstWidgets = new List<GameObject>();
        public float m_currentSize = 1.0f;

        /// <summary>
        /// Rescales by the new size over the old factor. With factor 2 and a particle startSize of
        /// 1.0, reSize(3) gives 3 * (1.0 / 2) = 1.5. An equal size returns early.
        /// </summary>
        public void reSize(float size)
        {
            if (m_currentSize == size)
                return;
            float source = m_currentSize;
            m_currentSize = size;

            for (int i = 0; i < lstWidgets.Count; ++i)
            {
                reSizeWidgetParticle(lstWidgets[i], source, size);
                // Points on the model grow with it, but the root is the avatar itself, which a
                // resize leaves alone: its widgets take the new factor here, so that removal can
                // divide by the current one.
                if (name == "root" && lstWidgets[i] && point != null && lstWidgets[i].transform.parent == point.transform)
                    lstWidgets[i].transform.localScale = lstWidgets[i].transform.localScale / source * size;
            }
        }

        /// <summary>
        /// Scales the start size of every particle system under the widget, inactive ones included,
        /// by size/source. addWidget passes source 1 and removal passes size 1, so particles end up
        /// back at their unscaled size.
        /// </summary>
        void reSizeWidgetParticle(GameObject widget, float source, float size)
        {
            if (widget == null)
                return;

            ParticleSystem[] pss = widget.GetComponentsInChildren<ParticleSystem>(true);
            ParticleSystem ps = null;
            if (pss != null)
            {
                for (int j = 0; j < pss.Length; ++j)
                {
                    ps = pss[j];
                    if (ps != null)
                    {
                        ps.startSize = size * (ps.startSize / source);
                    }
                }
            }
        }

        /// <summary>
        /// Snaps the widget onto its point and multiplies its scale by the current factor. Removal
        /// divides that factor back out.
        /// </summary>
        void resetTransform(Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            transform.localScale = transform.localScale * m_currentSize;
        }

        /// <summary>
        /// Called once the point object is bound. Widgets added while the point was missing were
        /// left unparented, unscaled and inactive, so here they are moved under the point, given
        /// the factor and activated. Widgets already parented there are skipped, so they are not
        /// scaled twice. Requires point to be set.
        /// </summary>
        public void refresh()
        {
            for (int i = 0; i < lstWidgets.Count; ++i)
            {
                if (lstWidgets[i] && lstWidgets[i].transform.parent != point.transform)
                {
                    lstWidgets[i].transform.parent = point.transform;
                    resetTransform(lstWidgets[i].transform);
                    lstWidgets[i].SetActive(true);
                }
            }
        }
        public void setPoint(GameObject tPoint)
        {
            point = tPoint;
        }

        public GameObject getWidget(string name)
        {
            for (int i = 0; i < lstWidgets.Count; ++i)
            {
                if (lstWidgets[i].name == name)
                {
                    return lstWidgets[i];
                }
            }
            return null;
        }

        bool checkIfExist(GameObject widget)
        {
            for (int i = 0; i < lstWidgets.Count; ++i)
            {
                if (lstWidgets[i] == widget)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Widgets already in the list are ignored. A new widget's particles go from factor 1 to
        /// the current factor. With no bound point the widget is hidden until refresh places it.
        /// </summary>
        public void addWidget(GameObject widget, string rename ="")
        {
            if (widget != null && !checkIfExist(widget))
            {
                if (rename != string.Empty)
                    widget.name = rename;

                reSizeWidgetParticle(widget, 1, m_currentSize);
                lstWidgets.Add(widget); // save it

                if (point != null)
                {
                    widget.transform.parent = point.transform;
                    resetTransform(widget.transform);
                }
                else
                    widget.SetActive(false);
            }
        }

        /// <summary>
        /// Removes every widget with that name, not only the first; i-- keeps the index on the item
        /// that slid into the removed slot. Each widget is brought back to factor 1 before
        /// recoverObject hands it to the resource manager, e.g. at factor 3 a local scale of 3
        /// returns to 1.
        /// </summary>
        public void removeWidget(string name)
        {
            for (int i = 0; i < lstWidgets.Count; ++i)
            {
                if (lstWidgets[i] && lstWidgets[i].name == name)
                {
                    GameObject widget = lstWidgets[i];
                    reSizeWidgetParticle(widget, m_currentSize, 1);
                    widget.transform.localScale = widget.transform.localScale / m_currentSize;
                    // recover the gameobject
                    CResourceManager.getInstance().recoverObject(widget);
                    lstWidgets.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Applies the same undo as removeWidget to every widget, skips null entries and then
        /// empties the list.
        /// </summary>
        public void clearWidgets()
        {
            for (int i = 0; i < lstWidgets.Count; i++)
            {
                GameObject widget = lstWidgets[i];
                if (widget != null)
                {
                    reSizeWidgetParticle(widget, m_currentSize, 1);
                    widget.transform.localScale = widget.transform.localScale / m_currentSize;
                    // recover the gameobject
                    CResourceManager.getInstance().recoverObject(lstWidgets[i]);
                }
            }
            lstWidgets.Clear();
        }
    }

    public AvatarMarkPoint()
    {
    }

    /// <summary>
    /// Builds the dictionary from lstMarkPointAbsPath, keyed by the text after the last '/', so
    /// "Bip/Spine/Head" becomes "Head". These points start unbound. Root is bound to the avatar at
    /// once and has no path, so setModel never rebinds it. Calling this twice without release makes
    /// Dictionary.Add throw on "root".
    /// </summary>
    public void onAwake(GameObject avatar)
    {
        // save all point path in list
        for (int i = 0; i < lstMarkPointAbsPath.Count; i++)
        {
            MarkPoint mp = new MarkPoint();
            string path = lstMarkPointAbsPath[i];
            mp.path = path;
            mp.name = path.Substring(path.LastIndexOf('/') + 1);
            m_dicMarkPoint.Add(mp.name, mp);
        }
        // add a default point to attach widgets
        MarkPoint def = new MarkPoint();
        def.path = string.Empty;
        def.name = "root";
        def.point = avatar;
        m_dicMarkPoint.Add(def.name, def);
    }

    /// <summary>
    /// Ignores null and the current model. Only points that have a path and no bound object yet are
    /// looked up. Each object found is recorded in lstMarkPoint and its waiting widgets are
    /// attached. Points not found stay unbound and fall back to the model in getMarkPoint.
    /// </summary>
    public void setModel(GameObject avatar)
    {
        if (avatar != null && m_model!=avatar)
        {
            m_model = avatar;
            lstMarkPoint.Clear();
            foreach (KeyValuePair<string, MarkPoint> mpkv in m_dicMarkPoint)
            {
                MarkPoint mp = mpkv.Value;
                if (mp != null && mp.point == null && mp.path != string.Empty)
                {
                    GameObject mpg = getObjBasePath(avatar, mp.path);
                    if (mpg != null)
                    {
                        lstMarkPoint.Add(mpg);
                        mp.setPoint(mpg);
                        // refresh all widgets
                        mp.refresh();
                    }
                }
            }
        }
    }

	/// <summary>
	/// Applies the same factor to every point, root included.
	/// </summary>
	public void reSize(float size)
	{
        foreach (KeyValuePair<string, MarkPoint> mpkv in m_dicMarkPoint)
        {
            if (mpkv.Value != null)
            {
                mpkv.Value.reSize(size);
            }
        }
	}

    /// <summary>
    /// The path is '/'-separated and relative to root. Returns null when root is null or nothing
    /// matches.
    /// </summary>
    GameObject getObjBasePath(GameObject root, string path)
    {
        GameObject obj = null;
        if (root != null)
        {
            Transform transf = root.transform.FindChild(path);
            if (transf != null)
                obj = transf.gameObject;
        }
        return obj;
    }

    /// <summary>
    /// Walks up from transf, prefixing each parent's name, and stops before the first ancestor
    /// named rootName. For avatar/Bip/Head with rootName "avatar" this yields "Bip/Head". With no
    /// such ancestor, the topmost object's name is included.
    /// </summary>
    string getObjectAbsPath(Transform transf, string rootName)
    {
        Transform parent = transf.parent;
        string absName = transf.name;
        while (parent != null)
        {
            if (parent.name == rootName)
                break;
            absName = parent.name + "/" + absName;
            parent = parent.parent;
        }
        return absName;
    }

    // change markpoints to abs path, make convenient for serialize
    public void changeMarkPointToAbsPath(bool clearSource)
    {
        lstMarkPointAbsPath.Clear();
        for (int i = 0; i < lstMarkPoint.Count; ++i)
        {
            // Null entries are skipped, so the path list can end up shorter than lstMarkPoint.
            if (lstMarkPoint[i] != null)
                lstMarkPointAbsPath.Add(getObjectAbsPath(lstMarkPoint[i].transform, "avatar"));
        }
        if (clearSource)
            lstMarkPoint.Clear();
    }

    /// <summary>
    /// Unknown or unbound names fall back to m_model, which is null before setModel.
    /// </summary>
    public GameObject getMarkPoint(string strName)
    {
        if (m_dicMarkPoint.ContainsKey(strName) && m_dicMarkPoint[strName].point != null)
        {
            return m_dicMarkPoint[strName].point;
        }
        return m_model;
    }

    public Vector3 getMarkPointPosition(string strName)
    {
        // When neither the point nor the model exists, a position far below the origin is returned
        // instead of failing.
        GameObject gObj = getMarkPoint(strName);
        if (gObj != null)
            return gObj.transform.position;
        else
            return new Vector3(0, -100000.0f, 0);
    }

    public Vector3 getMarkPointEuler(string strName)
    {
        GameObject gObj = getMarkPoint(strName);
        if (gObj != null)
            return gObj.transform.eulerAngles;
        else
            return Vector3.zero;
    }

    public void unserialMarkPointPath(Transform model, string strPath, string strName)
    {
        if (model == null || strPath == string.Empty)
            return;

        Transform transf = model.FindChild(strPath);
    }

    /// <summary>
    /// Registers an object that is already found under a name. It has no path, so setModel leaves
    /// it alone. A null object is ignored, and an existing name only logs a warning.
    /// </summary>
    public void addMarkPoint(GameObject gObj, string name)
    {
        if (gObj != null)
        {
            if (m_dicMarkPoint.ContainsKey(name))
            {
                DebugConsole.LogWarn(string.Format("markpoint {0} has existed in list", name));
                return;
            }
            else
            {
                MarkPoint mp = new MarkPoint();
                mp.name = name;
                mp.point = gObj;
                m_dicMarkPoint.Add(mp.name, mp);
            }
        }
    }

    /// <summary>
    /// Only reparents: the object keeps its local transform, gets no size factor and is not
    /// tracked, so clearing widgets leaves it in place.
    /// </summary>
    public void attachToMarkPoint(GameObject obj, string name)
    {
        if (obj)
        {
            GameObject gObj = getMarkPoint(name);
            if (gObj != null)
            {
                obj.transform.parent = gObj.transform;
            }
        }
    }

    public void addWidgetToMarkPoint(string objName, string markPName)
    {
        if (objName == string.Empty || markPName == string.Empty)
            return;

        GameObject gObj = null;
		// The resource manager's result is cast straight to GameObject, so a loaded asset of
		// another type throws here.
		gObj=(GameObject)CResourceManager.getInstance().load(objName);
        if (gObj != null)
        {
            addWidgetToMarkPoint(gObj, markPName);
        }
    }

    public void addWidgetToMarkPoint(GameObject obj, string markPName)
    {
        if (obj == null)
            return;

        // Names not in the dictionary go to root with a warning. Root exists only after onAwake,
        // so before onAwake or after release this lookup throws KeyNotFoundException.
        if (m_dicMarkPoint.ContainsKey(markPName))
        {
            m_dicMarkPoint[markPName].addWidget(obj);
        }
        else
        {
            // add to default
            DebugConsole.LogWarn(string.Format("can not find the markPoint {0} in list", markPName));
            // saved in def point
            m_dicMarkPoint["root"].addWidget(obj);
        }
    }

    public void removeWidgetInMarkPoint(string markPName, string ObjectName)
    {
        // Unknown point names are silently ignored.
        if (m_dicMarkPoint.ContainsKey(markPName))
        {
            m_dicMarkPoint[markPName].removeWidget(ObjectName);
        }
    }

    public void clearMarkPointWidgets(string markPName)
    {
        if (m_dicMarkPoint.ContainsKey(markPName))
        {
            m_dicMarkPoint[markPName].clearWidgets();
        }
    }

    public void clearAllWidgets()
    {
        foreach (KeyValuePair<string, MarkPoint> mpkv in m_dicMarkPoint)
        {
            MarkPoint mp = mpkv.Value;
            if (mp != null)
            {
                mp.clearWidgets();
            }
        }
    }

    public void reset()
    {
        clearAllWidgets();
    }

    /// <summary>
    /// This and the next three methods forward to the widget methods under other names.
    /// </summary>
    public void addObjectToMarkPoint(GameObject obj, string markPName)
    {
        addWidgetToMarkPoint(obj, markPName);
    }

    public void removeObjectInMarkPoint(string markPName, string ObjectName)
    {
        removeWidgetInMarkPoint(markPName, ObjectName);
    }

    public void clearMarkPointObjects(string markPName)
    {
        clearMarkPointWidgets(markPName);
    }

    public void clearAllMarkPointObject()
    {
        clearAllWidgets();
    }

    /// <summary>
    /// Recovers every widget, then drops all points including root, so onAwake must run again
    /// before widgets are added. lstMarkPointAbsPath is kept for that call, and clearing m_model
    /// lets setModel accept the same avatar again.
    /// </summary>
    public void release()
    {
        clearAllMarkPointObject();
        m_dicMarkPoint.Clear();
        lstMarkPoint.Clear();
        m_model = null;
    }
}
