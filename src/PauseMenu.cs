/*
 * In-game pause panel: Show selects resume, and its handlers unpause, or open the confirmation or
 * settings panels instead of leaving immediately.
 */
using UnityEngine;

public sealed class PauseMenu : IngameMenuPanel {
	public GameObject resume;
	
	public override IngameMenus MenuType {
		get { return IngameMenus.Pause; }
	}
	
	public override void Show(int delta) {
		base.Show(delta);
		UICamera.selectedObject = resume;
	}
	
	void UnPause() {
		this.Find<PauseController>().UnPause();
	}
	
	void LoadMainMenu() {
		PersistentData.Sing.IngameMenu = IngameMenus.ConfirmNavigation;
	}
	
	void LoadSettingsMenu() {
		PersistentData.Sing.IngameMenu = IngameMenus.Settings;
	}
}
