using UnityEngine;
using UnityEngine.UI;
public class Boom : MonoBehaviour {
	private Image image;
	public byte r = 255;
	public byte g = 255;
	public byte d = 255;
	public byte a = 200;
	// Use this for initialization
	void Start () {
	image = GetComponent <Image> ();
	}
	
	// Update is called once per frame
	void Update () {
	// Alpha is a byte. From 200 in steps of 2 it reaches exactly 0 after 100 frames, and the
	// object is then destroyed.
	a-=2;
		image.color = new Color32 (r,g,d,a);
		if(a<1){
			DestroyObject(this.gameObject);
		}
	}
}
