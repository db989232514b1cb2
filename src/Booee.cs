using UnityEngine;

/// <summary>
/// Moves toward a point taken once at Start; later changes to s.a1 are not followed.
/// </summary>
public class Booee : MonoBehaviour {
	private Spawns s;
	void Start () {
	s = FindObjectOfType(typeof (Spawns)) as Spawns;
		v = new Vector3 (s.a1.x, s.a1.y, GameObject.Find("Spawns").transform.position.z);
	}
	
	// Update is called once per frame
	private Vector3 v;
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position,v, Time.deltaTime*6.5f);
	}
}
