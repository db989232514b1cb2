/*
 * Pause panel. While Player.pauze is set, it refreshes the coin, current score and best score
 * labels each frame. Its buttons reload scene 1, return to scene 0, or unpause.
 */
using UnityEngine;
using UnityEngine.UI;
public class PauzeMenu : MonoBehaviour {
	public Text coin;
	public Text nowsour;
	public Text recordsour;
	private Player p;
	void Awake(){
		p = FindObjectOfType (typeof (Player)) as Player;
	}
	void Update(){
		if (p.pauze) {
			coin.text = PlayerPrefs.GetInt("Coin",0).ToString();
			nowsour.text = "Now points: " + p.timelvl.ToString ();
			recordsour.text = "RECORD points: " + PlayerPrefs.GetInt ("Score", 0).ToString ();
		}
	}
	public void Reload(){
		Application.LoadLevel (1);
	}
	public void Begin(){
		p.PauzeOff ();
	}
	public void Home(){
		Application.LoadLevel (0);
	}
}
