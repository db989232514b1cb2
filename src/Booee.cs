using UnityEngine;

/// <summary>
/// Moves toward a point taken once at Start; later changes to spawns.a1 are not followed.
/// </summary>
public class Booee : MonoBehaviour {
	private Spawns spawns;
	void Start () {
	spawns = FindObjectOfType(typeof (Spawns)) as Spawns;
		target = new Vector3 (spawns.a1.x, spawns.a1.y, GameObject.Find("Spawns").transform.position.z);
	}
	
	// Update is called once per frame
	private Vector3 target;
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position,target, Time.deltaTime*6.5f);
	}
}
