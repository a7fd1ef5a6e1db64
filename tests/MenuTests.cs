/*
 * Runs the menu level through xUnit facts and theories, each on a fresh program start. The tests
 * drive it by clicking named buttons, pressing keys or named buttons, or assigning Data.Menu
 * directly, then wait simulated seconds before checking the persistent data, the menu history and
 * the MenuController's widgets. Several facts pin edge cases: a repeated switch to the same menu,
 * a menu with no screen, a mode button of an unknown name, and a second human player turning up
 * while the mode screen is left.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The menu level, going forward and back, mode select, the race start, the wallpaper.</summary>
public class MenuTests : LevelTest {
	[Fact]
	public void MenuLevelOpensOnTheMainMenuAndSaves() {
		var controller = Find<MenuController>();
		Assert.Equal(Menus.ModeSelect, Data.Menu);
		Assert.NotNull(Find<ModeSelect>());
		Assert.Equal("Main Menu", controller.title.text);
		Assert.Equal(1f, controller.mainMenuBackground.alpha);
		Assert.Equal(0f, controller.wallpaper.alpha);
		Assert.True(controller.shopButton.activeSelf);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(saveFolder, "save.txt")));
		var saveSprite = controller.saveSprite.GetComponent<UISprite>();
		// The save indicator is still changing at this point, so only a range is checked; after
		// 2.5 more seconds it must be fully transparent.
		Assert.InRange(saveSprite.alpha, 0.1f, 0.9f);
		Levels.Wait(2.5f);
		Assert.Equal(0f, saveSprite.alpha);
		// On the first menu the back navigation sits off to the left at x = -500; once a second
		// menu is open it is expected at 0.
		Assert.Equal(-500f, controller.backNav.transform.localPosition.x);
	}

	[Fact]
	public void ShopButtonHidesWhenCreditCoversAllNotBought() {
		// The save is written into this test's own folder and Restart then starts the program over
		// on it, so the shop button's state comes from that file.
		System.IO.File.WriteAllLines(System.IO.Path.Combine(saveFolder, "save.txt"), new[] { "5460", "", "0" });
		Restart();
		Assert.False(Find<MenuController>().shopButton.activeSelf);
	}

	[Fact]
	public void ForwardSlidesTheNewPanelInAndBackReturns() {
		var controller = Find<MenuController>();
		Click("Quick Play");
		Assert.Equal(Menus.PlayerSelect, Data.Menu);
		// One forward step gives two history entries, ModeSelect and PlayerSelect; Back pops one,
		// leaving ModeSelect alone.
		Assert.Equal(2, MenuController.MenuHistory.Count);
		// Find only sees components on objects active in the hierarchy, so after the 0.6 s wait
		// the mode panel is either inactive or destroyed.
		Assert.Null(Find<ModeSelect>());
		Assert.Equal(0f, Find<PlayerSelect>().transform.localPosition.x);
		Assert.Equal(0f, controller.backNav.transform.localPosition.x);
		Assert.Equal(0f, controller.mainMenuBackground.alpha);
		Assert.Equal(1f, controller.wallpaper.alpha);
		Click("Back");
		Assert.Equal(Menus.ModeSelect, Data.Menu);
		Assert.Equal(Menus.ModeSelect, Assert.Single(MenuController.MenuHistory));
	}

	[Fact]
	public void EscapeAndAPlayersBackButtonGoBack() {
		Click("Quick Play");
		Press(KeyCode.Escape);
		Assert.Equal(Menus.ModeSelect, Data.Menu);
		Click("Quick Play");
		Press("P1 Back");
		Assert.Equal(Menus.ModeSelect, Assert.Single(MenuController.MenuHistory));
	}

	[Fact]
	public void RepeatedSwitchesToOneMenuAddNoHistory() {
		Data.Menu = Menus.PlayerSelect;
		Data.Menu = Menus.PlayerSelect;
		Levels.Wait(0.6f);
		// History lists the newest menu first. The second identical assignment adds no entry and
		// builds no second PlayerSelect panel.
		Assert.Equal(new[] { Menus.PlayerSelect, Menus.ModeSelect }, MenuController.MenuHistory);
		Assert.Single(Object.FindObjectsOfType(typeof(PlayerSelect)));
	}

	[Fact]
	public void TrackPreviewShowsOnlyOnMissionSelect() {
		var preview = Find<MenuController>().trackPreview;
		Click("Adventure");
		// The preview shows, with the first track's sprite, only while mission select is open, and
		// is transparent again after Back.
		Assert.Equal(1f, preview.alpha);
		Assert.Equal("TP1", preview.spriteName);
		Click("Back");
		Assert.Equal(0f, preview.alpha);
	}

	[Theory]
	[InlineData("Quick Play", Mode.QuickPlay, Menus.PlayerSelect)]
	[InlineData("Tournament", Mode.Tournament, Menus.PlayerSelect)]
	[InlineData("Adventure", Mode.Adventure, Menus.MissionSelect)]
	public void ModeButtonsSetTheModeAndOpenTheirMenu(string button, Mode mode, Menus menu) {
		// Adventure is the one mode whose button leads to mission select instead of player select.
		Click(button);
		Assert.Equal(mode, Data.Mode);
		Assert.Equal(menu, Data.Menu);
	}

	[Fact]
	public void SettingsAsksForAMenuThisCodeHasNoScreenFor() {
		// Levels.Click is called without the wait, so the exception reaches Assert.Throws
		// directly. Data.Menu still holds Settings afterwards, so the value is kept although no
		// screen follows.
		Assert.Throws<InvalidOperationException>(() => Levels.Click("Settings"));
		Assert.Equal(Menus.Settings, Data.Menu);
	}

	[Fact]
	public void ModeSelectThrowsForAButtonOfAnotherName() {
		var other = new GameObject("Online");
		// The stub's SendMessage rethrows the method's own exception, so the
		// InvalidOperationException from Select reaches the test instead of being logged.
		Assert.Throws<InvalidOperationException>(() => Find<ModeSelect>().SendMessage("Select", other));
	}

	[Fact]
	public void TwoPlayersHideAdventureAndForgetIt() {
		Click("Adventure");
		// The second player turns human while mission select is open. Going back must hide the
		// Adventure button, fall back to QuickPlay and put the selection on the Quick Play button.
		Data.players[1].type = PlayerType.Human;
		Click("Back");
		Assert.False(Find<ModeSelect>().adventure.gameObject.activeSelf);
		Assert.Equal(Mode.QuickPlay, Data.Mode);
		Assert.Equal("Quick Play", UICamera.selectedObject.name);
	}

	[Fact]
	public void QuickPlayRaceLoadsTheTrackWithTheIntro() {
		Click("Quick Play");
		Data.Menu = Menus.Game;
		// The level load happens at the end of a frame, so a 0.1 s wait is enough for the track to
		// be in place.
		Levels.Wait(0.1f);
		Assert.Equal("Track 01", Application.loadedLevelName);
		Assert.Equal(IngameMenus.Intro, Data.IngameMenu);
		// The load destroys every root object not kept across loads, which removes the menu's
		// controller while the track brings its pause controller.
		Assert.Null(Find<MenuController>());
		Assert.NotNull(Find<PauseController>());
	}

	[Fact]
	public void AdventureRaceLoadsTheMissionWithInstructions() {
		// A score on mission 0 unlocks the next mission, so Mission#1 can be clicked. Its track is
		// Adventure 02 and it is played in the air.
		Data.players[0].missionScores[0] = 1;
		Click("Adventure");
		Click("Mission#1");
		Data.Menu = Menus.Game;
		Levels.Wait(0.1f);
		Assert.Equal("Adventure 02", Application.loadedLevelName);
		Assert.Equal(IngameMenus.Instructions, Data.IngameMenu);
		Assert.Equal(VehicleMode.Air, Data.VehicleMode);
	}

	[Fact]
	public void WallpaperScrollsDiagonallyWithTime() {
		var controller = Find<MenuController>();
		Levels.Wait(1f);
		var offset = controller.wallpaper.material.mainTextureOffset;
		// The offset grows as (-t·speed, t·speed) to four decimal places. With a speed of 0.1 at
		// Time.time 2, it is (-0.2, 0.2).
		Assert.Equal(-Time.time * controller.wallpaperScrollSpeed, offset.x, 4);
		Assert.Equal(Time.time * controller.wallpaperScrollSpeed, offset.y, 4);
		Assert.True(offset.y > 0f);
	}
}
