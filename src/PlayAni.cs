using UnityEngine;

public class PlayAni : MonoBehaviour {
	public GameObject a;

	// Update is called once per frame
	void Update () {
		// Turns 0.5 degrees per frame, so the spin speed follows the frame rate.
		a.transform.Rotate (0,0,0.5f);
	}
	public void Kilck(){
		Application.LoadLevel (1);
	}
}
