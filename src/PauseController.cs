using System;
using UnityEngine;

/// <summary>
/// The race level's menus: pausing, and showing the panel of the current IngameMenu among its
/// children. A menu change while racing goes back to the menu level.
/// </summary>
public sealed class PauseController : MonoBehaviour {
	public const string MENU_LEVEL = "Menu";
	
	void Start() {
		PersistentData.Sing.IngameMenuChanged += ShowIngameMenu;
		PersistentData.Sing.MenuChanged += LoadMenu;
		ShowIngameMenu(this, EventArgs.Empty);
	}
	
	public void Pause() {
		Time.timeScale = 0f;
		PersistentData.Sing.IngameMenu = IngameMenus.Pause;
	}
	
	public void UnPause() {
		Time.timeScale = 1f;
		PersistentData.Sing.IngameMenu = IngameMenus.None;
	}
	
	void ShowIngameMenu(object sender, EventArgs e) {
		foreach(var panel in GetComponentsInChildren<IngameMenuPanel>(true)) {
			if(panel.MenuType == PersistentData.Sing.IngameMenu) {
				panel.Show(0);
			} else {
				panel.Hide(0);
			}
		}
	}
	
	void LoadMenu(object sender, MenuEvent e) {
		LoadScreen.Load(MENU_LEVEL);
	}
	
	void OnDestroy() {
		if(!PersistentData.Sing) return;
		PersistentData.Sing.IngameMenuChanged -= ShowIngameMenu;
		PersistentData.Sing.MenuChanged -= LoadMenu;
	}
}
