/*
 * A scene helper that shows a target's Unity position and its server coordinate on screen. The
 * server coordinate comes from CMathX.FixIntVector with Rate as scale and an offset of (Width/2,
 * ZAxis, Height/2). A context-menu command sets Width and Height from corner objects, and a gizmo
 * draws the matching rectangle on the ground plane.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tool_GetPosition : MonoBehaviour
{
    public GameObject target;
    public List<GameObject> listConer = new List<GameObject> ();
    public float Width = 200f;
    public float Height = 100f;
    public float ZAxis = 100f;
    /// <summary>
    /// Its x and z parts scale map width and height in calcMapSize and are undone in OnDrawGizmos.
    /// </summary>
    public Vector3 Rate = new Vector3 (2, 100, 2);

    /// <summary>
    /// Falls back to this component's own GameObject when no target is assigned.
    /// </summary>
    public GameObject Target {
        get {
            if (target == null) {
                return this.gameObject;
            }
            return target.gameObject;
        }
    }

    void Start ()
    {
	
    }
	
    void Update ()
    {
	
    }

    [ContextMenu("Calc Scene Width And Height")]
    public void calcMapSize ()
    {
        // Despite their names, max_y and max_w track the smallest x and smallest z; the starting
        // values lose to any real corner.
        float max_x = float.MinValue;
        float max_y = float.MaxValue;
        float max_z = float.MinValue;
        float max_w = float.MaxValue;
        // Null corners are skipped. With no usable corner the starting values remain, and Width
        // and Height become infinite.
        for (int i=0; i < this.listConer.Count; i++) {
            if (this.listConer [i] == null) {
                continue;
            }
            if (listConer [i].transform.position.x > max_x)
                max_x = listConer [i].transform.position.x;
            if (listConer [i].transform.position.x < max_y)
                max_y = listConer [i].transform.position.x;
            if (listConer [i].transform.position.z > max_z)
                max_z = listConer [i].transform.position.z;
            if (listConer [i].transform.position.z < max_w)
                max_w = listConer [i].transform.position.z;
        }
        Debug.Log (string.Format ("Get Coner Value: {0} | {1} | {2} | {3}", max_x, max_y, max_z, max_w));
        // Example: corners with x from -50 to 40 and Rate.x 2 give Width = 50 * 2 = 100.
        Width = Mathf.Max (Mathf.Abs (max_x), Mathf.Abs (max_y)) * Rate.x;
        Height = Mathf.Max (Mathf.Abs (max_z), Mathf.Abs (max_w)) * Rate.z;
    }

    void OnGUI ()
    {
        GUILayout.Label ("U3D坐标");
        GUILayout.Label (Target.transform.position.ToString ());
        GUILayout.Label ("服务器坐标");
        GUILayout.Label ((CMathX.FixIntVector (Target.transform.position.x, Target.transform.position.y, Target.transform.position.z, Rate, new Vector3 ((Width / 2f), ZAxis, (Height / 2f))).ToString ()));
    }

    void OnDrawGizmos ()
    {
        // Converts back to world units at half size, for example Width 200 and Rate.x 2 give w =
        // 50.
        float w = (Width / Rate.x )/ 2;
        float h = Height / Rate.z / 2;
        Gizmos.color = Color.red;
        Gizmos.DrawLine (new Vector3 (w, 0, h), new Vector3 (-w, 0, h));
        Gizmos.DrawLine (new Vector3 (-w, 0, h), new Vector3 (-w, 0, -h));
        Gizmos.DrawLine (new Vector3 (-w, 0, -h), new Vector3 (w, 0, -h));
        Gizmos.DrawLine (new Vector3 (w, 0, -h), new Vector3 (w, 0, h));
    }
}
