/*
 * Rotates the object by -90 degrees about its local X axis, once, when it starts.
 */
using UnityEngine;

public class setRtation : MonoBehaviour {
	
	void Start () {
		transform.Rotate (-90, 0, 0);
	}
	
	void Update () {
		
	}
}
