/*
 * These tests drive the menus through clicks, key presses and direct writes to Data, then wait on
 * Levels so the scene can react before asserting on labels, menu state, time scale and counts of
 * scene objects. Each test sets the shared Data state it needs (credit, bought items, scores,
 * current menu) before navigating.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The coin shop, a coin pack, saving, pause and the mission results.</summary>
public class ShopAndRaceTests : LevelTest {
	/// <summary>
	/// Counts all loaded objects of type T, wherever they sit in the scene.
	/// </summary>
	static int Count<T>() where T : Object {
		return Object.FindObjectsOfType(typeof(T)).Length;
	}

	[Fact]
	public void CoinShopShowsCreditAndRedrawsOnAChange() {
		Click("Shop");
		var shop = Find<PurchaseItemMenu>();
		Assert.Equal("Credit None", shop.creditLabel.text);
		Assert.Equal(5, Count<PurchaseableItem>());
		Data.purchases.Credit = 1500;
		// Waiting 0.6 seconds lets the shop redraw after the credit change: the label and pack
		// count are read again afterwards.
		Levels.Wait(0.6f);
		Assert.Equal("Credit (KC) 1,500", shop.creditLabel.text);
		Assert.Equal(4, Count<PurchaseableItem>());
		Assert.Equal(31, shop.coinPanel.GetComponentsInChildren<UISprite>().Length);
		Click("Deny");
		Assert.Equal(Menus.ModeSelect, Data.Menu);
	}

	/// <summary>
	/// For example, 0 credit offers 5 packs, while 5461 offers none and drops back to ModeSelect.
	/// </summary>
	[Theory]
	[InlineData(0u, 5)]
	[InlineData(1000u, 4)]
	[InlineData(5000u, 3)]
	[InlineData(5460u, 1)]
	[InlineData(5461u, 0)]
	public void OnlyPacksThatDoNotOvershootWhatIsLeftAreOffered(uint credit, int packs) {
		Data.purchases.Credit = credit;
		Data.Menu = Menus.PurchaseItem;
		Levels.Wait(0.6f);
		Assert.Equal(packs, Count<PurchaseableItem>());
		// An empty shop does not stay open; the menu falls back to ModeSelect.
		Assert.Equal(packs == 0 ? Menus.ModeSelect : Menus.PurchaseItem, Data.Menu);
	}

	[Fact]
	public void NothingLeftToBuyGoesBack() {
		// Marks every priced item as bought, so nothing remains to offer.
		Data.purchases.bought.AddRange(Data.purchases.prices.Keys);
		Data.Menu = Menus.PurchaseItem;
		Levels.Wait(0.6f);
		Assert.Equal(Menus.ModeSelect, Data.Menu);
		Assert.Equal(0, Count<PurchaseableItem>());
	}

	[Fact]
	public void CoinPackShowsItsPriceAndOpensThePurchase() {
		Click("Shop");
		var pack = Object.FindObjectsOfType(typeof(PurchaseableItem)).Cast<PurchaseableItem>().First();
		Assert.Equal("$1.99", pack.label.text);
		Assert.Equal("Coins01", pack.background.spriteName);
		Click("Pack#2");
		Assert.Equal(2, PurchaseMenu.costIndex);
		Assert.Equal(Menus.PurchaseCoins, Data.Menu);
		Assert.NotNull(Find<PurchaseMenu>());
		// Opening a pack's purchase screen leaves credit unchanged at 0.
		Assert.Equal(0u, Data.purchases.Credit);
	}

	[Fact]
	public void SaveIsReadBackOnTheNextStart() {
		var saved = 0;
		// Counting Saved events checks that one Save call raises it exactly once.
		Data.Saved += (sender, e) => saved++;
		Data.purchases.Credit = 300;
		Data.purchases.bought.Add(Purchases.MissionItem(2));
		Data.players[0].missionScores[0] = 3;
		Data.Save();
		Assert.Equal(1, saved);
		Restart();
		Assert.Equal(300u, Data.purchases.Credit);
		Assert.Equal(3, Data.players[0].missionScores[0]);
		Click("Adventure");
		var missions = Object.FindObjectsOfType(typeof(MissionOption)).Cast<MissionOption>().ToList();
		// With MissionItem(2) bought, the first three missions are unlocked and the fourth stays
		// locked.
		Assert.Equal(new[] { false, false, false, true }, missions.Take(4).Select(m => m.locked));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt() {
		Data.Menu = Menus.Game;
		Levels.Wait(0.1f);
		Assert.Null(Find<PauseMenu>());
		Click("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(IngameMenus.Pause, Data.IngameMenu);
		Assert.Equal("Resume", UICamera.selectedObject.name);
		Click("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(IngameMenus.None, Data.IngameMenu);
		Assert.Null(Find<PauseMenu>());
		// Main Menu asks for confirmation instead of leaving the game directly.
		Click("Pause");
		Click("Main Menu");
		Assert.Equal(IngameMenus.ConfirmNavigation, Data.IngameMenu);
		Click("Pause");
		Click("Settings");
		Assert.Equal(IngameMenus.Settings, Data.IngameMenu);
	}

	[Fact]
	public void MissionResultsContinueReturnsToMissionSelect() {
		Click("Adventure");
		Data.Menu = Menus.Game;
		Levels.Wait(0.1f);
		Data.IngameMenu = IngameMenus.MissionResults;
		Levels.Wait(0.1f);
		Assert.NotNull(Find<MissionResults>());
		Assert.Equal("Continue", UICamera.selectedObject.name);
		// Return activates the selected Continue button, which loads the "Menu" level on
		// MissionSelect.
		Press(KeyCode.Return);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Menus.MissionSelect, Data.Menu);
		Assert.NotNull(Find<MissionSelect>());
	}
}
