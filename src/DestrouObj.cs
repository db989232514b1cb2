/*
 * Destroys its own game object three seconds after Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DestrouObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Destr ());
	}
	
	public IEnumerator Destr(){
		for (;;) {
			yield return new WaitForSeconds (3f);
			DestroyObject (this.gameObject);
		}
	}
}
