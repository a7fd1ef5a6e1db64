/*
 * Character selection panel for all human players. Show builds per-player selectors and character
 * options, sends continue to a selector, and enables multi-player input; Hide disables it. Back
 * leaves the panel only when every selector is still choosing a model. Otherwise it undoes the
 * choice of the player who pressed back.
 */
using System.Linq;
using UnityEngine;

public sealed class PlayerSelect : MenuPanel {
	public CharacterCostumeSelection playerPrefab;
	public CharacterOption characterPrefab;
	public GameObject playersContainer;
	public GameObject charactersContainer;
	public GameObject characterCollectionContainer;
	public UIButtonMessage continueMessage;
	
	public override Menus MenuType {
		get { return Menus.PlayerSelect; }
	}
	
	public override void Show(int delta) {
		base.Show(delta);
		UICamera.selectedObject = null;
		
		MenuUtility.InstantiatePlayers(playerPrefab, playersContainer);
		MenuUtility.InstantiateCharacterOptions(characterPrefab, charactersContainer);

		continueMessage.target = this.Find<CharacterCostumeSelection>().gameObject;
		GetComponent<MultiInputController>().OnShow();
	}
	
	public override void Hide(int delta) {
		base.Hide(delta);
		GetComponent<MultiInputController>().OnHide();
	}
	
	public override void Back() {
		var characters = this.FindMany<CharacterCostumeSelection>().ToList();
		
		if(characters.All(c => c.state == ModelDisplay.MenuState.ModelSelect)) {
			
			base.Back();
			
		} else {
			
			// Only the first player found pressing back this frame is handled; player 0 also
			// counts Escape and Backspace. If nobody pressed back, nothing changes.
			for(var i = 0; i < PersistentData.Sing.HumanPlayers.Count; i++) {
				if(InputManager.MenuBackButton((uint)i) || (i == 0 && (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)))) {
					// Check if the current character select has been confirmed
					// If it has not been confirmed then move back to the previous character select
					var character = characters.First(c => c.player == i);
					character.HideArrows();
					character.state = ModelDisplay.MenuState.ModelSelect;
					// Setting the same button again resends its hover and records i as the last
					// player to act.
					this.Find<MultiInputController>().SetSelection(i, MultiInputController.selected[i]);
					return;
					
				}
			}
		}
	}
}
