/*
 * One mission button in the mission menu: Start draws it locked or unlocked, hovering an unlocked
 * one previews its mission, and a click either opens the purchase confirmation or sets up shared
 * data for a one-track adventure race. The MissionSelect that owns it supplies the mission index
 * and the per-mission lists read here.
 */
using UnityEngine;

public sealed class MissionOption : MonoBehaviour {	
	public UILabel label;
	public UISprite background;
	public UISprite lockSprite;
	public UIButtonKeys buttonKeys;
	
	public int mission;
	public MissionSelect missionSelect;
	public bool locked;
	
	void Start() {
		Display();
	}
	
	void OnHover(bool rollon) {
		if(!locked && enabled) {
			if(rollon) {
				missionSelect.Select(mission);
				int trackNumber = missionSelect.missionTrackAssociations[mission];
				// The preview sprite is named "TP" plus the track number, so track 3 shows "TP3".
				this.Find<MenuController>().trackPreview.spriteName = "TP" + trackNumber;
			}
		}
	}
	
	void Display() {
		var button = GetComponent<UIButtonColor>();
		if(locked) {
			
			label.alpha = 1f;
			background.alpha = 0.5f;
			lockSprite.alpha = 1f;
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 0.5f);
			// Locked options have their colour and key-navigation components switched off.
			button.enabled = false;
			buttonKeys.enabled = false;
			
		} else {
			
			label.alpha = 1f;
			background.alpha = 1f;
			lockSprite.alpha = 0f;
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1f);
			button.enabled = true;
			buttonKeys.enabled = true;
			
		}
	}
	
	void OnClick() {
		if(locked) {
			PurchaseMenu.itemIndex = mission;
			PurchaseMenu.mode = PurchaseMode.Adventure;
			PersistentData.Sing.Menu = Menus.PurchaseConfirmation;
		} else {
			var data = PersistentData.Sing;
			var character = missionSelect.missionCharacterAssociations[mission];
			var mode = missionSelect.missionVehicleAssociations[mission];
			var missionType = missionSelect.missionTypeAssociations[mission];
			// For mission 0 the name is "Adventure 01"; for mission 9 the zero is dropped, giving
			// "Adventure 10".
			var track = new Track {
				missionType = missionType,
				mode = mode,
				trackNumber = mission + 1,
				name = "Adventure " + (mission < 9 ? "0" : string.Empty) + (mission + 1)
			};
			
			// Clearing first leaves this track as the only one selected.
			data.selectedTracks.Clear();
			data.selectedTracks.Add(track);
			data.players[0].adventureCharacter = character;
			data.players[0].avatarMaterials[character] = 0;
			data.players.ForEach(p => p.position = 0);
			data.players.ForEach(p => p.tourPlaceholder = 0);
			data.players.ForEach(p => p.tourPlaceholderLastRace = 0);
			// Reruns the hover logic so the preview matches the clicked mission even without a
			// pointer hover.
			OnHover(true);
		}
	}
}
