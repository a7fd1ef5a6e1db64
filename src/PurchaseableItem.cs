/*
 * Shop button for a coin pack: on start it shows the price, picks a sprite from its id and makes
 * itself fully visible and interactive; clicking stores the id and switches to the coin purchase
 * menu.
 */
using UnityEngine;

public sealed class PurchaseableItem : MonoBehaviour {
	public UILabel label;
	public UISprite background;
	public UIButtonKeys buttonKeys;
	public uint coinValue;
	public float purchaseCost;
	public int id;

	void Start () {
		label.text = GetInfoText();
		Display();
	}
	
	void Display () {
		UIButtonColor buttonColor = GetComponent<UIButtonColor>();
		label.alpha = 1.0f;
		background.alpha = 1.0f;
		// Id 0 gives sprite "Coins01", id 1 gives "Coins02".
		background.spriteName = "Coins0" + (id+1).ToString();
		// Keeps the existing RGB and forces only alpha to fully opaque.
		buttonColor.defaultColor = new Color(buttonColor.defaultColor.r, buttonColor.defaultColor.g, buttonColor.defaultColor.b, 1.0f);
		buttonColor.enabled = true;
		buttonKeys.enabled = true;
	}
	
	string GetInfoText () {
		return string.Format("${0}", purchaseCost);
	}
	
	void OnClick () {
		PurchaseMenu.costIndex = id;
		PersistentData.Sing.Menu = Menus.PurchaseCoins;
	}
	
}
