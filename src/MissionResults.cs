/*
 * Panel shown in game after a mission: Show puts UI selection on the continue button, and Continue
 * returns to mission selection.
 */
using UnityEngine;

public sealed class MissionResults : IngameMenuPanel {
	public UIButtonKeys continueButton;
	
	public override IngameMenus MenuType {
		get { return IngameMenus.MissionResults; }
	}
		
	public override void Show(int delta) {
		base.Show(delta);
		UICamera.selectedObject = continueButton.gameObject;
	}
	
	void Continue() {
		PersistentData.Sing.Menu = Menus.MissionSelect;
	}
}
