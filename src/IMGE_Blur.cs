/*
 * A component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class IMGE_Blur : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
