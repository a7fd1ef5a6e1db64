using System.Collections.Generic;

/// <summary>One player's vehicle design choice on Vehicle Select, for the current vehicle mode.</summary>
public sealed class CharacterVehicleSelection : ModelDisplay {
	protected override Menus NextMenu {
		get { return Menus.Game; }
	}
	
	void Start() {
		Init();
	}
	
	/// <summary>Vehicles have no costumes: the picked design is stored and shown.</summary>
	protected override void StepCostume(int delta) {
		var design = ((VehicleOption) option).vehicle;
		PersistentData.Sing.players[player].playerVehicles[PersistentData.Sing.VehicleMode] = design;
		ShowModel(design.ToString());
	}
	
	internal override void InstantiatePlayerIndicator(IEnumerable<ModelDisplay> displays) {
		IndicateOption(displays);
	}
}
