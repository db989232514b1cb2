using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop: shows the coin balance and sells start images 1 to 4, stored as "Shop1".
/// </summary>
public class ShopCreate : MonoBehaviour {
	public Text coin;
	public int[] price;

	public void ShowCoins(){
		coin.text = PlayerPrefs.GetInt("Coin",0).ToString();
	}
	public void Buy(int n){
		if (PlayerPrefs.GetInt("Coin",0) >= price[n-1]) {
			PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin",0) - price[n-1]);
			PlayerPrefs.SetInt("Shop1",n);
			ShowCoins();
		}
	}
}
