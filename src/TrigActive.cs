/*
 * Turns on _Partical 0.2 seconds after this object starts, then destroys the object TimeDelay
 * seconds later. The coroutine is started by its name string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrigActive : MonoBehaviour {

	public GameObject _Partical;
	public float TimeDelay;
	void Start () {
		StartCoroutine ("Wait_Dealy");
	}
	IEnumerator Wait_Dealy () {

		yield return new WaitForSeconds (0.2f);
		_Partical.SetActive (true);
		yield return new WaitForSeconds (TimeDelay);
		Destroy (this.gameObject);

	}
	void Update () {
		
	}
}
