/*
 * Copies the main camera's rotation onto this object each time it is enabled.
 */
using UnityEngine;

public class TEfx_FaceCamera : MonoBehaviour 
{	
	void OnEnable ()
    {
        transform.eulerAngles = Camera.main.transform.eulerAngles;
	}
}
