using System.Collections.Generic;
using UnityEngine;

/// <summary>One player's character choice on Player Select, or the mission's character on Mission Select.</summary>
public sealed class CharacterCostumeSelection : ModelDisplay {
	public const int COSTUME_COUNT = 3;
	
	/// <summary>Set on Mission Select's display, which shows the mission's character and no player controls.</summary>
	public bool isAdventure;
	
	protected override Menus NextMenu {
		get { return Menus.VehicleSelect; }
	}
	
	void Start() {
		Init();
	}
	
	/// <summary>Puts the character's model, in the given costume, into the model container.</summary>
	public void Show(Character character, int costume) {
		ShowModel(character + " costume " + costume);
	}
	
	protected override void StepCostume(int delta) {
		var p = PersistentData.Sing.players[player];
		var character = ((CharacterOption) option).character;
		p.Character = character;
		p.avatarMaterials[character] = (p.avatarMaterials[character] + delta + COSTUME_COUNT) % COSTUME_COUNT;
		Show(character, p.avatarMaterials[character]);
	}
	
	internal override void InstantiatePlayerIndicator(IEnumerable<ModelDisplay> displays) {
		if(!isAdventure) {
			IndicateOption(displays);
		}
	}
	
	/// <summary>The continue button does what the player's select button does on the option they are on.</summary>
	void Continue() {
		Choose(MultiInputController.selected[player].GetComponent<Option>());
	}
}
