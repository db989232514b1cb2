/*
 * Main-menu controller. Awake activates the Play Games platform and starts sign-in. Start reports
 * the saved best score, fills the coin and record labels, and runs a launch counter. The public
 * methods are button handlers that swap the menu and shop panels, open the store page or show the
 * leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class GameMenu : MonoBehaviour {
	public GameObject klzks;
	public GameObject spawnkl;
	public GameObject menu;
	public GameObject shop;
	public GameObject star;
	public Text coin;
	public Text recordsour;
	Player p;
	public ShopCreate SC;
	void Awake(){
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate((bool success) => {
			return;
		});
			}	
		void Start(){
		Social.ReportScore(PlayerPrefs.GetInt ("Score", 0), "YOUR_LEADERBOARD_ID", (bool success) => {return;});
		coin.text = PlayerPrefs.GetInt("Coin",0).ToString();
		recordsour.text = "RECORD points: " + PlayerPrefs.GetInt ("Score", 0).ToString ();
		// The "Start" key counts launches as 0, 1, 2 and 3. The launch that reads 3 shows the star
		// panel and stores 60, which ends the counting.
		if (PlayerPrefs.GetInt ("Start", 0) != 60) {
			if (PlayerPrefs.GetInt ("Start", 0) == 3) {
				star.SetActive (true);
				PlayerPrefs.SetInt ("Start", 60);
			}else{
				PlayerPrefs.SetInt ("Start", PlayerPrefs.GetInt("Start",0) + 1);
			}
		}
		Debug.Log (PlayerPrefs.GetInt ("Start", 0));
		
	}
	/// <summary>
	/// ShowCoins runs after the shop is activated.
	/// </summary>
	public void ShowShop(){
		shop.SetActive (true);
		menu.SetActive (false);
		SC.ShowCoins ();
	}
	public void ShowStar(){
		Application.OpenURL("market://details?id=com.InkBlast");
	}
	public void ExitStar(){
		star.SetActive (false);
	}
	public void RuntStar(){
		Application.OpenURL("market://details?id=com.InkBlast");
	}
	public void ExitShop(){
		menu.SetActive (true);
		shop.SetActive (false);
	}
	public void ShowReng(){
		Social.ShowLeaderboardUI ();
	}

}
