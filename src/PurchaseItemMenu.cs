using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PurchaseItemMenu : MenuPanel {
	public UISprite coinSprite;
	public UILabel creditLabel;
	public GameObject coinPanel;
	public GameObject itemParent;
	public PurchaseableItem itemPrefab;

	ArrayList coins = new ArrayList();
	List<PurchaseableItem> items = new List<PurchaseableItem>();
	public override Menus MenuType { get { return Menus.PurchaseItem; } }
	
	public static uint[] coinQuantities = new uint[] {
		150, 400, 900, 4800, 10000
	};
	
	public static float[] coinPrices = new float[] {
		1.99f, 4.99f, 9.99f, 49.99f, 99.99f
	};
	
	public override void Show(int delta) {
		base.Show(delta);
		
		// With nothing left to buy, the coin shop closes at once.
		if(!PersistentData.Sing.purchases.UnpurchasedItems.Any()) {
			MenuController.Back();
			return;
		}
		
		// This handler must stay paired with the removal in Hide; otherwise a hidden menu keeps
		// redrawing.
		PersistentData.Sing.purchases.CreditChanged += UpdateCredit;
		UpdateCredit(PersistentData.Sing.purchases.Credit);
		Rearrange();
	}
	
	public override void Hide(int delta) {
		base.Hide(delta);
		PersistentData.Sing.purchases.CreditChanged -= UpdateCredit;
	}
	
	void UpdateCredit(object sender, EventArgs<uint> e) {
		UpdateCredit(e.Value);
		Rearrange();
	}
	
	void UpdateCredit(uint credit) {
		//Update credit coin number
		var instantiations = new ArrayList();
		
		//Free gold if any is there, destroy
		foreach(object coin in coins) {
			if(null != coin) {
				Destroy(((UISprite)coin).gameObject);
			}
		}
		
		//make gold coins
		if(coinPanel != null) {
			// One coin sprite per 20 credit, stacked 10 units apart, stopping at 31 sprites. For
			// example 300 credit gives 15 coins.
			for(int i = 0; i < credit / 20; i++) {
				if(i > 30) {
					break;
				}
				var newCoin = coinSprite.InstantiateToParentLocal(coinPanel.transform);
				instantiations.Add(newCoin);
				//position based on number of coins so far
				newCoin.transform.localPosition = 10*i*Vector3.up + new Vector3(150f, 35f, 0);
			}
			coins = instantiations;
		}
		
		//Message: update extra credit text
		if(credit > 0) {
			// The "##,###" format groups thousands, so 12500 shows as 12,500.
			creditLabel.text = LocalisationUtility.GetLabel(LabelID.Credit) + " (KC) " + credit.ToString("##,###");
		} else {
			creditLabel.text = LocalisationUtility.GetLabel(LabelID.Credit) + " None";
		}
	}
	
	void Deny() {
		MenuController.Back(); //Revert to settings menu
	}

	public void Rearrange() {
		foreach(var item in items) {
			Destroy(item.gameObject);
		}

		items = new List<PurchaseableItem>();

		var itemCount = coinQuantities.Count();
		// With five packs, middleIndex is 2.
		var middleIndex = itemCount / 2;
		var columns = 2; //Can quite easily be calculated by constants defined above.

		for(var i = 0; i < itemCount; i++) {
			// Stop suggesting items which are greater than the remaining cost of all items
            var data = PersistentData.Sing;
			// A pack is shown only when the previous pack plus the current credit does not exceed
			// the total price of the remaining items. For example, the 400 pack is hidden once 150
			// plus credit is more than that total.
			if((uint)((i > 0 ? coinQuantities[i - 1] : 0)+data.purchases.Credit) > data.purchases.TotalPurchasableCost) {  //how many unlocked items, and is its cost less than the total cost
				// If not even the first pack passes, the menu goes back instead of showing an
				// empty list.
				if(i == 0) {
					MenuController.Back(); // Return to settings menu
				}
					
				// Stop rendering any more items
				break;
			}

			var pItem = itemPrefab.InstantiateToParentLocal(itemParent.transform);
			pItem.coinValue = coinQuantities[i];
			pItem.purchaseCost = coinPrices[i];
			pItem.id = i;

			// Automatically set the item's transform relative to its index
			pItem.transform.localPosition = ((i % middleIndex) + 0.5f) * 250 * Vector3.down + ((i / columns) - 0.5f) * 230 * Vector3.right + (itemCount / middleIndex) * 250 * 0.5f * Vector3.up;
			items.Add(pItem);
		}
	}
}
