/*
 * Holds the run's shared state, which Bot, CoinRan and the menus read: pauze, go, go1, gamee and
 * RESS. Start chooses the start image from the saved "Shop1" value and records where the pause and
 * game-over panels are shown and hidden. It then applies level 1 and starts SetLvls, which raises
 * the score on a timer and re-tunes Spawns. Update slides both panels toward whichever position
 * their flag selects. Trigger hits grow the player until a hit at scale 2 or more ends the run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Player : MonoBehaviour {
	public GameObject backgr;
	public bool pauze;
	public GameObject pauzegm;
	/// <summary>
	/// Hidden is the pause panel's position at Start. Shown keeps the panel's x and z but takes
	/// backgr's y.
	/// </summary>
	Vector3 pauseHidden;
	Vector3 pauseShown;
	public bool gamee;
	public GameObject gamegm;
	Vector3 gameOverHidden;
	Vector3 gameOverShown;
	public GameObject gamevo;
	public Image BackGrounds;
	public Sprite[] sp;
	public Image startimage;
	public Image K;
	public int klisk = 100;
	public int timelvl;
	public bool go;
	public bool go1;
	public Text ktext;
	public float speeadregenklick = 0.5f;
	private Bot bot;
	private Spawns spawn;
	public int lvl = 1;
	public Text Sour;
	public Text lvls;
	public Text timer;
	public bool RESS;
	private Color32[] colorS = new Color32[]{new Color32(223,74,74,255),new Color32(223,145,74,255),new Color32(74,155,223,255),new Color32(223,74,74,255)};
	/// <summary>
	/// This is SetLvls' first wait, in seconds. After the first tick it is set to 1.2.
	/// </summary>
	public float time = 10f;
	/// <summary>
	/// Set only when "Shop1" is 4, and it makes the start image rotate.
	/// </summary>
	bool spinStart;
	public int kolrec;
	public int kolrec2;
	/// <summary>
	/// Called from FixedUpdate, it adds a third of the step to the fill, so filling takes about 3
	/// seconds. The exact != 1 test works because Image clamps fillAmount to 0..1, so an overshoot
	/// lands on 1, and then gamee turns on.
	/// </summary>
	void FillStartImage(){
		if (startimage.fillAmount != 1) {
			startimage.fillAmount+= Time.deltaTime/3;
		}else{
			gamee = true;
		}
	}
	void FixedUpdate(){
		FillStartImage ();
		// Rotation begins only once the fill has completed.
		if (gamee && spinStart) {

				startimage.transform.Rotate(0,0,0.4f);

		}
	}
	// Use this for initialization
	void Awake(){
	// Both lookups take the first instance found. spawn has to be set before Start calls
	// ApplyLevel.
	spawn =  FindObjectOfType(typeof (Spawns)) as Spawns;
	bot =  FindObjectOfType(typeof (Bot)) as Bot;

	}
	void Start () {
		// The key defaults to 1. Value 4 uses the same sprite as 3 but also spins. Any other value
		// leaves the sprite from the scene.
		switch (PlayerPrefs.GetInt ("Shop1", 1)) {

		case 1:startimage.sprite = sp [0];break;
		case 2:startimage.sprite = sp [1];break;
		case 3:startimage.sprite = sp [2];break;
		case 4:startimage.sprite = sp [2];spinStart = true;break;
		default:break;
		}
		kolrec = PlayerPrefs.GetInt ("KolRec1", 0);
		kolrec2 = PlayerPrefs.GetInt ("KolRec2", 0);
		// Each panel's current position is its hidden one. Its shown one differs only in y, which
		// it takes from backgr.
		pauseShown = new Vector3 (pauzegm.transform.position.x,backgr.transform.position.y,pauzegm.transform.position.z);
		pauseHidden = pauzegm.transform.position;

		gameOverShown = new Vector3 (gamegm.transform.position.x,backgr.transform.position.y,gamegm.transform.position.z);
		gameOverHidden = gamegm.transform.position;

		// Starting from empty lets FillStartImage run its full 3-second fill before gamee is set.
		startimage.fillAmount = 0;
		lvls.text = "level: " + lvl.ToString() + " /50";
		Sour.text = "points: "  + timelvl.ToString();
		// ApplyLevel runs here so the spawner has level 1 settings at timelvl 0, before the first
		// tick ten seconds later.
		ApplyLevel ();
		StartCoroutine (SetLvls ());
	}

	// Update is called once per frame
	void Update () {
		// Both panels are moved every frame, so toggling pauze or go mid-slide simply turns the
		// panel around.
		SlidePause ();
		SlideGameOver ();
	}
	/// <summary>
	/// Moves the pause panel 19 units per second toward the shown position while paused, and back
	/// toward the hidden one otherwise.
	/// </summary>
	void SlidePause(){
		if (pauze) {
			if (pauzegm.transform.position != pauseShown) {
				pauzegm.transform.position = Vector3.MoveTowards (pauzegm.transform.position, pauseShown,Time.deltaTime*19);	
			}
			
		} else {
			if (pauzegm.transform.position != pauseHidden) {
				pauzegm.transform.position = Vector3.MoveTowards (pauzegm.transform.position, pauseHidden,Time.deltaTime*19);	
			}
		}
	}
	void OnTriggerEnter2D(Collider2D collision){ 
		// Coins and "Finish" objects pass without effect. Any other trigger adds 0.2 to each scale
		// axis while x is below 2. From scale 1, about five hits bring x to 2, and the next hit
		// ends the run.
		if(collision.tag != "Coin" && collision.tag != "Finish"){
		if (this.transform.localScale.x < 2) {
			this.transform.localScale = new Vector3 (this.transform.localScale.x + 0.2f, this.transform.localScale.y + 0.2f, this.transform.localScale.z + 0.2f);
		} else {
			// go1 takes effect at once: it stops SetLvls and makes Bot and CoinRan clear tagged
			// objects. go follows from SetGO after 0.5 seconds unless GameOver.Begin sets RESS
			// first. Each game over is also counted and saved under "KolRec1".
			go1 = true;
			gamevo.SetActive(true);
			StartCoroutine(SetGO());
			RESS = false;
			kolrec ++;
			PlayerPrefs.SetInt("KolRec1",kolrec);
		}

	}
	
	}
	/// <summary>
	/// Same scheme as SlidePause, driven by go at 15 units per second.
	/// </summary>
	void SlideGameOver(){
		if (go) {
			if (gamegm.transform.position != gameOverShown) {
				gamegm.transform.position = Vector3.MoveTowards (gamegm.transform.position, gameOverShown, Time.deltaTime*15);	
			}
		} else {
			if (gamegm.transform.position != gameOverHidden) {
				gamegm.transform.position = Vector3.MoveTowards (gamegm.transform.position, gameOverHidden,Time.deltaTime*15);	
			}
		}
	}
	/// <summary>
	/// The threshold checks are separate ifs in ascending order, so the last one that matches wins.
	/// For example, timelvl 65 matches both &gt;25 and &gt;60 and ends at level 3 with speead 5 and
	/// kolBot 3.
	/// </summary>
	void ApplyLevel(){
		// A timelvl from 20 to 25 matches no block, so lvl and the spawn settings stay as they
		// were.
		if(timelvl < 20){lvl = 1;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 1;
			spawn.Razbot =0;
		}
		if(timelvl > 25){lvl = 2;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot =0;
		}
		if(timelvl > 60){lvl = 3;
			
			spawn.speead = 5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 80){lvl = 4;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 120){lvl = 5;
			
			// Blocks that turn randombot on set only minibots and maxibots, leaving kolBot and
			// Razbot from earlier. Blocks that turn it off do the reverse.
			spawn.speead = 4f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 150){lvl = 6;
			
			spawn.speead = 4f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 180){lvl = 7;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 1;
		}
		if(timelvl > 210){lvl = 8;
			
			spawn.speead = 5.1f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 1;
		}
		if(timelvl > 240){lvl = 9;
			
			spawn.speead = 5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 1;
		}
		if(timelvl > 270){lvl = 10;
			
			spawn.speead = 5.2f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 300){lvl = 11;
			
			spawn.speead = 5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 330){lvl = 12;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 4;
			spawn.Razbot = 0;
		}
		if(timelvl > 360){lvl = 13;
			
			spawn.speead = 4f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 390){lvl = 14;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 410){lvl = 15;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 440){lvl = 16;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 1;
			spawn.maxibots = 2;
		}
		if(timelvl > 470){lvl = 17;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		if(timelvl > 500){lvl = 18;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 2;
		}
		if(timelvl > 530){lvl = 19;
			
			spawn.speead = 4.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 2;
		}
		if(timelvl > 560){lvl = 20;
			
			spawn.speead = 4f;
			spawn.randombot = false;
			spawn.kolBot = 4;
			spawn.Razbot = 2;
		}
		if(timelvl > 590){lvl = 21;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 610){lvl = 22;
			
			spawn.speead = 2.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 640){lvl = 23;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		if(timelvl > 670){lvl = 24;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		if(timelvl > 700){lvl = 25;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 1;
			spawn.maxibots = 3;
		}
		// Both this block and the one before it set lvl to 25, so the label shows 25 across both
		// ranges, while speead changes from 3 to 2.5.
		if(timelvl > 730){lvl = 25;
			
			spawn.speead = 2.5f;
			spawn.randombot = true;
			spawn.minibots = 1;
			spawn.maxibots = 3;
		}
		if(timelvl > 760){lvl = 26;
			
			
			spawn.speead = 3.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 0;
		}
		if(timelvl > 790){lvl = 27;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 810){lvl = 28;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 1;
		}
		if(timelvl > 840){lvl = 29;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 1;
		}
		if(timelvl > 870){lvl = 30;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		if(timelvl > 950){lvl = 31;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 1050){lvl = 32;
			
			spawn.speead = 2.8f;
			spawn.randombot = false;
			spawn.kolBot = 1;
			spawn.Razbot = 0;
		}
		if(timelvl > 1150){lvl = 33;
			
			spawn.speead = 3f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 0;
		}
		if(timelvl > 1250){lvl = 34;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 0;
		}
		if(timelvl > 1450){lvl = 35;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 1600){lvl = 36;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 1700){lvl = 37;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 1;
		}
		if(timelvl > 1840){lvl = 38;
			
			spawn.speead = 3.4f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 1;
		}
		if(timelvl > 1990){lvl = 39;
			
			spawn.speead = 3f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 1;
		}
		if(timelvl > 2100){lvl = 40;
			
			spawn.speead = 3.4f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 2250){lvl = 41;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 2450){lvl = 42;
			
			spawn.speead = 4f;
			spawn.randombot = false;
			spawn.kolBot = 4;
			spawn.Razbot = 0;
		}
		if(timelvl > 2600){lvl = 43;
			
			spawn.speead = 4f;
			spawn.randombot = false;
			spawn.kolBot = 3;
			spawn.Razbot = 0;
		}
		if(timelvl > 2700){lvl = 44;
			
			spawn.speead = 3.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 2950){lvl = 45;
			
			spawn.speead = 2.5f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 2;
		}
		if(timelvl > 3050){lvl = 46;
			
			spawn.speead = 2.5f;
			spawn.randombot = true;
			spawn.minibots = 1;
			spawn.maxibots = 2;
		}
		if(timelvl > 3200){lvl = 47;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		if(timelvl > 3500){lvl = 48;
			
			spawn.speead = 2.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 2;
		}
		if(timelvl > 3550){lvl = 49;
			
			spawn.speead = 3.5f;
			spawn.randombot = false;
			spawn.kolBot = 2;
			spawn.Razbot = 2;
		}
		if(timelvl > 3900){lvl = 50;
			
			spawn.speead = 3f;
			spawn.randombot = true;
			spawn.minibots = 0;
			spawn.maxibots = 3;
		}
		// Redraws the label so Start and every tick show the chosen level.
		lvls.text = "level: " + lvl.ToString() + " /50";

	}
	
	
	/// <summary>
	/// Runs for as long as the component does. The first wait is 10 seconds, then 1.2 seconds per
	/// tick.
	/// </summary>
	public IEnumerator SetLvls(){
		for (;;){
			yield return new WaitForSeconds (time);
			// Ticks are skipped during pause, during the 0.5-second game-over window (go1) and
			// after go, so the score stands still.
			if (!go && !pauze && go1 == false) {

				time = 1.2f;
				// ApplyLevel uses timelvl before the increment, so a new level's settings take
				// effect one tick after its threshold is passed.
				ApplyLevel ();
				timelvl++;
				// A new best is saved under "Score" and reported on every tick that beats it.
				if (PlayerPrefs.GetInt("Score", 0) < timelvl){
					PlayerPrefs.SetInt("Score", timelvl);
					Social.ReportScore(PlayerPrefs.GetInt ("Score", 0), "YOUR_LEADERBOARD_ID", (bool success) => {return;});
				}
				Sour.text = "points: "  + timelvl.ToString();
			}
		}
	}
	/// <summary>
	/// Sets go 0.5 s after a game over unless RESS is true by then. The loop body runs once, so
	/// no game over leaves a coroutine behind.
	/// </summary>
	public IEnumerator SetGO(){
		for (;;){
			yield return new WaitForSeconds (0.5f);
			if(RESS == false){
			go = true;
			}
			yield break;
		}
	}

	public void PauzeOn(){
		// Each pause is counted and saved under "KolRec2". PauzeOff only clears the flag.
		pauze = true;
		kolrec2 ++;
		PlayerPrefs.SetInt("KolRec2",kolrec2);
	}
	public void PauzeOff(){
		pauze = false;
	}
}
