using UnityEngine;

/// <summary>
/// While the run is on, a tap shoots boo from the player to the tapped point (a1), and every
/// speead seconds a wave of enemies comes from above; every third wave brings a coin too.
/// </summary>
public class Spawns : MonoBehaviour {
	public float speead;
	public bool randombot;
	public int kolBot;
	public int Razbot;
	public int minibots;
	public int maxibots;
	public Vector3 a1;
	public GameObject[] bots;
	public GameObject coin;
	public GameObject boo;
	private Player p;
	private float timer;
	private int wave;
	void Awake () {
	p = FindObjectOfType (typeof (Player)) as Player;
	}

	// Update is called once per frame
	void Update () {
		if (!p.gamee || p.pauze || p.go || p.go1) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			a1 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Instantiate (boo, p.transform.position, Quaternion.identity);
		}
		timer += Time.deltaTime;
		if (timer >= speead) {
			timer = 0;
			Wave ();
		}
	}
	void Wave () {
		if (randombot) {
			for (int i = Random.Range (minibots, maxibots + 1); i > 0; i--) {
				Spawn (bots [Random.Range (0, bots.Length)]);
			}
		} else {
			for (int i = 0; i < kolBot; i++) {
				Spawn (bots [Razbot]);
			}
		}
		wave++;
		if (wave % 3 == 0) {
			Spawn (coin);
		}
	}
	void Spawn (GameObject g) {
		Instantiate (g, new Vector3 (transform.position.x + Random.Range (-3f, 3f), transform.position.y, transform.position.z), Quaternion.identity);
	}
}
