using UnityEngine;
using UnityEngine.UI;
 

public class Bot : MonoBehaviour {
	public int hp;
	public float otnimi;
	public GameObject bot;
	public float speead = 1.5f;
	private GameObject player;
	public Image imhp;

	public GameObject[] kills;
	public float speeadVra = 2f;
	private Player p;
	// Use this for initialization
	void Awake () {
	p = FindObjectOfType (typeof (Player)) as Player;
	}
	void Start () {
	v3 = new Vector3 (bot.transform.position.x,bot.transform.position.y, 0);
		player = GameObject.Find ("Player");
	}
	private Vector3 v3;
	public TrailRenderer tr;
	void Update () {
		// While paused the bot neither spins nor moves, and its trail is hidden.
		if(!p.pauze){
			this.transform.Rotate(0,0,1f* speeadVra);
			tr.enabled = true;
		bot.transform.position = Vector3.MoveTowards (bot.transform.position,player.transform.position, Time.deltaTime*speead);
			if(p.go || p.go1){
				// Each frame during game over this removes one object tagged "Bot", not
				// necessarily this one.
				Destroy(GameObject.FindGameObjectWithTag("Bot"));
			}
		}else{
			tr.enabled = false;
		}
	}
	void OnTriggerEnter2D(Collider2D collision){ 
		if (collision.tag == "Player") {

			Destroy (bot);
		}
		if (collision.tag == "Finish") {
			// The bot dies on a hit that arrives while hp is 0 or less, as damage above 1 can pass 0. Other hits subtract
			// the stored "Pull" damage (default 1) and shrink the bar by otnimi.
			if (hp <= 0) {
				GameObject boom = (GameObject)Instantiate (kills [Random.Range(0,kills.Length)], bot.transform.position, Quaternion.identity);
				boom.transform.SetParent (this.bot.transform.parent, false);
				boom.transform.position = this.bot.transform.position;
				Destroy (bot);
			} else {
				hp-=PlayerPrefs.GetInt("Pull",1);
				imhp.fillAmount -=otnimi;
			}
			// The projectile is removed whether or not the bot dies.
			Destroy (collision.gameObject);
		}
	}
}
