/*
 * Main mode menu: when more than one human plays, Show hides the adventure option and relinks key
 * navigation around it. Select maps the clicked object's name to a mode and the next menu.
 */
using System;
using UnityEngine;

public sealed class ModeSelect : MenuPanel {
	public UIAnchor center;
	public UIButtonKeys quickPlay;
	public UIButtonKeys tournament;
	public UIButtonKeys adventure;
	
	public override Menus MenuType {
		get { return Menus.ModeSelect; }
	}
	
	public override void Show(int delta) {
		base.Show(delta);

		var pd = PersistentData.Sing;
		
		if(pd.HumanPlayers.Count > 1) {
			
			// A leftover adventure mode becomes quick play, so the switch below selects a visible
			// button.
			if(pd.Mode == Mode.Adventure) {
				pd.Mode = Mode.QuickPlay;
			}
			
			adventure.gameObject.SetActive(false);
			// With adventure hidden, tournament and quick play link straight to each other.
			tournament.selectOnDown = quickPlay;
			quickPlay.selectOnUp = tournament;
						
		} else {
			adventure.gameObject.SetActive(true);
			tournament.selectOnDown = adventure;
			quickPlay.selectOnUp = adventure;
		}
		
		switch(pd.Mode) {
			case Mode.QuickPlay: UICamera.selectedObject = quickPlay.gameObject; break;
			case Mode.Tournament: UICamera.selectedObject = tournament.gameObject; break;
			case Mode.Adventure: UICamera.selectedObject = adventure.gameObject; break;
		}
	}
	
	void Select(GameObject option) {
		var pd = PersistentData.Sing;
		
		// The names must match the option objects exactly, and any other name throws. Settings
		// changes only the menu and leaves Mode as it was.
		switch(option.name) {
			case "Quick Play": {
				pd.Mode = Mode.QuickPlay;
				pd.Menu = Menus.PlayerSelect;
				break;
			}
			case "Tournament": {
				pd.Mode = Mode.Tournament;
				pd.Menu = Menus.PlayerSelect;
				break;
			}
			case "Adventure": {
				pd.Mode = Mode.Adventure;
				pd.Menu = Menus.MissionSelect;
				break;
			}
			case "Settings": {
				pd.Menu = Menus.Settings;
				break;
			}
			default: {
				throw new InvalidOperationException(option.name + " is not a valid mode selection");
			}
		}
	}
}
