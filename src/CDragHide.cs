/*
 * Empty marker component; a dragging CMonDragDropItem temporarily deactivates objects carrying it.
 */
using UnityEngine;

public class CDragHide : MonoBehaviour {
}
