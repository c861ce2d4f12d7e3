/*
 * Holds Unity objects in a list and finds them by name with a linear scan that returns the first
 * match.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectList
{
    List<Object> m_obj_list = new List<Object>();

    public void add(string ObjName, Object obj)
    {
        // The duplicate check uses ObjName, but lookups compare each stored object's own name, so
        // the two must match.
        if ( get (ObjName) == null )
        {
            m_obj_list.Add(obj);
        }
        else
        {
            Debug.LogWarning(string.Format("Object name {0} has exist in list", ObjName) );
        }
    }

    public void delete ( string ObjName, bool isdestory= false )
    {
        Object obj = get<Object>(ObjName);
        if ( obj != null )
        {
            m_obj_list.Remove (obj);
            if ( isdestory )
            {
                // With isdestory true, the object is destroyed immediately after removal.
                Object.DestroyImmediate( obj );
            }
        }
    }

    public void clear ()
    {
        m_obj_list.Clear();
    }

    public Object get(string ObjName)
    {
        return get <Object> (ObjName);
    }

    public T get<T>( string ObjName ) where T : Object
    {
        for ( int i = 0 ; i < m_obj_list.Count ; i++ )
        {
            if ( m_obj_list[i].name == ObjName )
            {
                // The first name match decides the result: if it is not a T, null is returned
                // without searching further.
                return m_obj_list[i] as T;
            }
        }

        return null;
    }
}
