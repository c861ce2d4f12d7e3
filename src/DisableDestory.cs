/*
 * Destroys its own GameObject the moment this component is disabled, including when the object is
 * deactivated.
 */
using UnityEngine;

public class DisableDestory : MonoBehaviour {
	
	void OnDisable()  {
		GameObject.Destroy(this.gameObject);
	}
}
