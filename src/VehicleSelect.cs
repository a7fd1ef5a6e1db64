/*
 * Menu panel for choosing vehicles. Showing it clears the UI selection, fills the players and
 * vehicles containers from the two prefabs through MenuUtility, and starts the
 * MultiInputController. Hiding it stops that controller after the base hide.
 */
using UnityEngine;

public sealed class VehicleSelect : MenuPanel {
	public CharacterVehicleSelection vehiclePrefab;
	public VehicleOption vehicleOptionPrefab;
	public GameObject playersContainer;
	public GameObject vehiclesContainer;
	
	public override Menus MenuType {
		get { return Menus.VehicleSelect; }
	}
	
	public override void Show(int delta) {
		base.Show(delta);
		UICamera.selectedObject = null;
		
		MenuUtility.InstantiateVehicles(vehiclePrefab, playersContainer);
		MenuUtility.InstantiateVehicleOptions(vehicleOptionPrefab, vehiclesContainer);
		// Per-player input is on while this screen shows.
		GetComponent<MultiInputController>().OnShow();
	}
	
	public override void Hide(int delta) {
		base.Hide(delta);
		GetComponent<MultiInputController>().OnHide();
	}
}
