/*
 * Button handlers that recolour object a: B1 and B2 set its Image to teal or dark grey, and B12
 * and B22 do the same for its Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonClick : MonoBehaviour {
	public GameObject a;


	public void B1(){
		a.gameObject.GetComponent<Image> ().color = new Color32(0,124,117,230);
	}
	public void B2(){
		a.gameObject.GetComponent<Image> ().color = new Color32(50,50,50,230);
	}
	public void B12(){
		a.gameObject.GetComponent<Text> ().color = new Color32(0,124,117,230);
	}
	public void B22(){
		a.gameObject.GetComponent<Text> ().color = new Color32(50,50,50,230);
	}
}
