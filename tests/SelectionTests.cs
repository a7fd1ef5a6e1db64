/*
 * Drives the player, vehicle and mission select panels through per-player named buttons such as
 * "P2 Right" and through arrow keys. The tests check the resulting player data, lock flags,
 * prices, grid sizes and the neighbour links each option's MultiInputButton holds. The edition set
 * in Prefs.VERSION_TYPE, and the purchases and scores placed in Data before the first click,
 * decide which options exist and which are locked. Helpers find live components in creation order
 * and map a character or vehicle design to its option's button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Player select, vehicle select and mission select, with the grid and lock rules.</summary>
public class SelectionTests : LevelTest {
	/// <summary>
	/// Only components on objects active in the hierarchy are returned, so options of a hidden
	/// panel are not counted.
	/// </summary>
	static List<T> All<T>() where T : Object {
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
	}

	static MultiInputButton Button(Character character) {
		// First throws an InvalidOperationException when no shown option has this character, for
		// example one the edition leaves out of the grid.
		return All<CharacterOption>().First(o => o.character == character).GetComponent<MultiInputButton>();
	}

	static MultiInputButton Button(VehicleDesign design) {
		return All<VehicleOption>().First(o => o.vehicle == design).GetComponent<MultiInputButton>();
	}

	[Fact]
	public void TwoPlayersPickCharactersAndCostumesThenVehicleSelectOpens() {
		Data.players[1].type = PlayerType.Human;
		Click("Quick Play");
		// With two human players, the two selectors are placed symmetrically at x = -58 and 58.
		Assert.Equal(new[] { -58f, 58f }, All<CharacterCostumeSelection>().Select(s => s.transform.localPosition.x));
		// Player 2 moves right to BadtzMaru and selects it. The next Right then changes the
		// costume instead of the character, giving costume 1.
		Press("P2 Right");
		Press("P2 Select");
		Press("P2 Right");
		Assert.Equal(Character.BadtzMaru, Data.players[1].Character);
		Assert.Equal(1, Data.players[1].avatarMaterials[Character.BadtzMaru]);
		// The two Continue clicks take player 1 through model and costume to Complete. The menu
		// still waits for player 2, whose Select then opens vehicle select, with player 1 left on
		// HelloKitty.
		Click("Continue");
		Click("Continue");
		Assert.Equal(ModelDisplay.MenuState.Complete, All<CharacterCostumeSelection>()[0].state);
		Assert.Equal(Menus.PlayerSelect, Data.Menu);
		Press("P2 Select");
		Assert.Equal(Menus.VehicleSelect, Data.Menu);
		Assert.Equal(Character.HelloKitty, Data.players[0].Character);
	}

	[Fact]
	public void VehicleSelectStoresTheDesignThenStartsTheRace() {
		// Sport is bought first so it is unlocked. After two Selects for character and costume,
		// Right moves to Sport, and the last Selects store it as the road vehicle and start the
		// race on Track 01.
		Data.purchases.bought.Add(Purchases.VehicleItem(VehicleDesign.Sport));
		Click("Quick Play");
		Press("P1 Select");
		Press("P1 Select");
		Press("P1 Right");
		Press("P1 Select");
		Press("P1 Select");
		Assert.Equal(VehicleDesign.Sport, Data.players[0].playerVehicles[VehicleMode.Road]);
		Assert.Equal("Track 01", Application.loadedLevelName);
	}

	[Fact]
	public void MissionSelectShowsLocksAndDetailsAndSelectsTheTrack() {
		Data.players[0].missionScores[0] = 2;
		Click("Adventure");
		var missions = All<MissionOption>();
		var select = Find<MissionSelect>();
		// A score of 2 on mission 0 leaves missions 0 and 1 open; the other eight are locked.
		Assert.Equal(new[] { false, false }.Concat(Enumerable.Repeat(true, 8)), missions.Select(m => m.locked));
		Assert.Equal("(KC) 140", missions[2].label.text);
		Levels.Hover("Mission#0");
		Assert.Equal("Race", select.title.text);
		// The score of 2 shows as two full stars and one empty one.
		Assert.Equal(new[] { "star", "star", "starEmpty" }, select.stars.Select(s => s.spriteName));
		// Down moves from mission 0 to mission 1, which updates the title, the track preview and
		// the character model shown. Mission 2 below is locked, and the selection stays on mission
		// 1.
		Press(KeyCode.DownArrow);
		Assert.Equal("Time Trial", select.title.text);
		Assert.Equal("TP2", Find<MenuController>().trackPreview.spriteName);
		Assert.Contains(All<Transform>(), t => t.name == "Keroppi costume 0");
		Press(KeyCode.DownArrow);
		Assert.Same(missions[1].gameObject, UICamera.selectedObject);
		Click("Mission#1");
		Assert.Equal("Adventure 02", Data.CurrentTrack.name);
		Assert.Equal(Character.Keroppi, Data.players[0].Character);
		Click("Confirm");
		Assert.Equal(Menus.VehicleSelect, Data.Menu);
	}

	[Fact]
	public void ClickingALockedMissionOpensItsPurchase() {
		Click("Adventure");
		Click("Mission#5");
		Assert.Equal(Menus.PurchaseConfirmation, Data.Menu);
		// PurchaseMenu is told which item to offer through its static itemIndex and mode, here
		// mission 5 of Adventure.
		Assert.Equal(5, PurchaseMenu.itemIndex);
		Assert.Equal(PurchaseMode.Adventure, PurchaseMenu.mode);
		Assert.NotNull(Find<PurchaseMenu>());
	}

	[Fact]
	public void LiteConfirmGoesStraightToTheRace() {
		// In the Lite edition, Confirm on mission select skips vehicle select and loads the first
		// mission's track at once.
		Prefs.VERSION_TYPE = MobileGameVersion.Lite;
		Click("Adventure");
		Click("Confirm");
		Assert.Equal("Adventure 01", Application.loadedLevelName);
	}

	/// <summary>
	/// Each row gives an edition with its character count and its vehicle count. Vehicles are
	/// counted after the player's character and costume are picked.
	/// </summary>
	[Theory]
	[InlineData(MobileGameVersion.Lite, 4, 1)]
	[InlineData(MobileGameVersion.Release, 6, 5)]
	[InlineData(MobileGameVersion.Premium, 10, 10)]
	public void GridSizesFollowTheEdition(MobileGameVersion edition, int characters, int vehicles) {
		Prefs.VERSION_TYPE = edition;
		Click("Quick Play");
		Assert.Equal(characters, All<CharacterOption>().Count);
		Press("P1 Select");
		Press("P1 Select");
		Assert.Equal(vehicles, All<VehicleOption>().Count);
	}

	[Fact]
	public void NavigationWrapsToTheNearestUnlockedOption() {
		Prefs.VERSION_TYPE = MobileGameVersion.Premium;
		Click("Quick Play");
		// In the Premium grid, Right from Cinnamoroll wraps round to HelloKitty and Left from
		// HelloKitty wraps back. MyMelody's right neighbour is HelloKitty as well, and Purin's
		// upper neighbour is Keroppi.
		Assert.Same(Button(Character.HelloKitty), Button(Character.Cinnamoroll).selectOnRight);
		Assert.Same(Button(Character.Cinnamoroll), Button(Character.HelloKitty).selectOnLeft);
		Assert.Same(Button(Character.HelloKitty), Button(Character.MyMelody).selectOnRight);
		Assert.Same(Button(Character.Keroppi), Button(Character.Purin).selectOnUp);
	}

	[Fact]
	public void NavigationSkipsCellsMissingFromAShortLastRow() {
		// Buying every design unlocks the whole vehicle grid, so only the shape of its short last
		// row affects the links checked below.
		foreach(VehicleDesign design in EnumUtil.GetValues(typeof(VehicleDesign))) {
			Data.purchases.bought.Add(Purchases.VehicleItem(design));
		}
		Click("Quick Play");
		Press("P1 Select");
		Press("P1 Select");
		// Rocket's upper neighbour is Classic, and Right from Other leads to Rocket. Right from
		// Monster wraps to Classic, and Up from Monster links back to Monster itself.
		Assert.Same(Button(VehicleDesign.Classic), Button(VehicleDesign.Rocket).selectOnUp);
		Assert.Same(Button(VehicleDesign.Rocket), Button(VehicleDesign.Other).selectOnRight);
		Assert.Same(Button(VehicleDesign.Classic), Button(VehicleDesign.Monster).selectOnRight);
		Assert.Same(Button(VehicleDesign.Monster), Button(VehicleDesign.Monster).selectOnUp);
	}

	[Fact]
	public void LocksFollowPricesPurchasesAndScores() {
		Data.purchases.bought.Add(Purchases.CharacterItem(Character.Hangyodon));
		Data.purchases.bought.Add(Purchases.MissionItem(7));
		Data.players[0].missionScores[3] = 1;
		Click("Quick Play");
		var purin = Button(Character.Purin).GetComponent<Option>();
		Assert.False(Button(Character.HelloKitty).GetComponent<Option>().locked);
		Assert.True(purin.locked);
		Assert.Equal("(KC) 500", purin.costLabel.text);
		Assert.False(Button(Character.Hangyodon).GetComponent<Option>().locked);
		// The Other value counts as locked for both characters and vehicles.
		Assert.True(StarUtility.DetermineCharacterLock((int) Character.Other, purin));
		Assert.True(StarUtility.DetermineVehicleLock((int) VehicleDesign.Other, purin));
		// Mission 0 is open from the start, mission 4 opens through the score on mission 3, and
		// mission 7 opens through its purchase. The other seven stay locked.
		Assert.Equal(new[] { false, true, true, true, false, true, true, false, true, true },
			Enumerable.Range(0, 10).Select(StarUtility.DetermineAdventureLock));
	}

	[Fact]
	public void ALockedCharacterCannotBePicked() {
		Click("Quick Play");
		// The click is sent straight to the locked option. The selector must stay in ModelSelect,
		// and player 1 must keep HelloKitty.
		Button(Character.Purin).SendMessage("OnClick");
		Assert.Equal(ModelDisplay.MenuState.ModelSelect, Find<CharacterCostumeSelection>().state);
		Assert.Equal(Character.HelloKitty, Data.players[0].Character);
	}

	[Fact]
	public void TwoPlayersOnOneOptionAreMarkedSideBySide() {
		Data.players[1].type = PlayerType.Human;
		Click("Quick Play");
		Press("P2 Left");
		Press("P1 Select");
		Press("P2 Select");
		var option = Button(Character.HelloKitty).transform;
		// With both players on HelloKitty, its two markers sit side by side at x = -5.5 and 5.5,
		// in creation order.
		Assert.Equal(new[] { -5.5f, 5.5f }, All<Transform>().Where(t => t.parent == option && t.name == "Player Marker").Select(t => t.localPosition.x));
	}

	[Fact]
	public void ABackPressTakesOnePlayerBackAStepOrLeaves() {
		Click("Quick Play");
		Press("P1 Select");
		// One Back undoes only the last step, from costume back to model. A Back while already at
		// model select leaves the menu for mode select.
		Press("P1 Back");
		Assert.Equal(ModelDisplay.MenuState.ModelSelect, Find<CharacterCostumeSelection>().state);
		Assert.Equal(Menus.PlayerSelect, Data.Menu);
		Press("P1 Back");
		Assert.Equal(Menus.ModeSelect, Data.Menu);
	}

	[Fact]
	public void APanelShownAgainWhileSlidingOutGetsASelectorPerHumanPlayer() {
		Click("Quick Play");
		// Back is clicked without the usual wait, so the player panel is still sliding out when
		// Quick Play shows it again 0.1 s later.
		Levels.Click("Back");
		Levels.Wait(0.1f);
		Data.players[1].type = PlayerType.Human;
		Click("Quick Play");
		// The panel shown again must build a selector for each current human player, 0 and 1,
		// instead of keeping the one it had.
		Assert.Equal(new[] { 0, 1 }, All<CharacterCostumeSelection>().Select(s => s.player));
		foreach(var button in new[] { "P1 Select", "P1 Select", "P2 Select", "P2 Select" }) Press(button);
		Levels.Click("Back");
		Data.players[1].type = PlayerType.Computer;
		// The presses come 0.1 s apart while the panel may still be moving. The final vehicle
		// select must hold a selector only for player 0, the one human player left.
		foreach(var button in new[] { "P1 Select", "P1 Select" }) {
			Engine.PressButton(button);
			Levels.Wait(0.1f);
		}
		Levels.Wait(0.6f);
		Assert.Equal(Menus.VehicleSelect, Data.Menu);
		Assert.Equal(new[] { 0 }, All<CharacterVehicleSelection>().Select(s => s.player));
	}
}
