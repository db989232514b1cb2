/*
 * A coin target that spins and drifts toward the object named "Player" at 0.5 units per second
 * while the game is not paused. Touching the player destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinRan : MonoBehaviour {
	public int hp;
	public float otnimi;
	public GameObject coin;
	private GameObject player;
	public Image imhp;
	Player p;
	public GameObject coinkill;
	// Use this for initialization
	void Awake(){
		p =  FindObjectOfType(typeof (Player)) as Player;
	}
	void Start () {
		hp = 2;
		otnimi = 0.5f;
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(!p.pauze){
			this.transform.Rotate(0,0,1f);
			coin.transform.position = Vector3.MoveTowards (coin.transform.position,player.transform.position, Time.deltaTime*0.5f);
			if(p.go || p.go1){
				Destroy(GameObject.FindGameObjectWithTag("Coin"));
			}
		}

	}
	void OnTriggerEnter2D(Collider2D collision){ 
		if (collision.tag == "Player") {
			Destroy (coin);
			
		}
		// With hp starting at 2, the first two hits take hp to 1 and then 0. Each of them also
		// removes half of the bar's fill. The third hit finds hp == 0, spawns coinkill and adds 1
		// to the saved "Coin" total. Every hit destroys the object that struck.
		if (collision.tag == "Finish") {
			if (hp == 0) {
				GameObject boom = (GameObject)Instantiate (coinkill, coin.transform.position, Quaternion.identity);
				boom.transform.SetParent (this.coin.transform.parent, false);
				boom.transform.position = this.coin.transform.position;
				PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin",0)+1);
				Destroy (coin);
			} else {
				hp--;
				imhp.fillAmount -=otnimi;
			}
			Destroy (collision.gameObject);
		}
	}
}
