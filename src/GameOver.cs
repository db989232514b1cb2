/*
 * Game-over panel. Update rewrites the current and best score labels every frame. The buttons
 * reload scene 1, return to scene 0, or resume the run through Begin.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameOver : MonoBehaviour {
	public GameObject player;
	public Text nowsour;
	public Text recordsour;
	public Player p;
	void Awake(){
		p = FindObjectOfType (typeof (Player)) as Player;
	}
	void Update(){
		nowsour.text = "Now points: " + p.timelvl.ToString ();
		recordsour.text = "RECORD points: " + PlayerPrefs.GetInt ("Score", 0).ToString ();
	}
	public void Reload(){
		Application.LoadLevel (1);
	}
	public void Begin(){
		// Setting RESS keeps a pending SetGO from setting go.
		p.RESS = true;
		p.go = false;
		p.go1 = false;
		p.gamevo.SetActive (false);

		player.transform.localScale = new Vector3 (1, 1, 1);

	}
	public void Home(){
		Application.LoadLevel (0);
	}
}
