/*
 * Turns menu values, mission numbers, mission types and label ids into English text. Menu names
 * come from splitting the enum name before its inner capitals, except for the main menu.
 */
using System.Text.RegularExpressions;

/// <summary>The English text of menus, missions and labels.</summary>
public static class LocalisationUtility {
	public static string GetMenuPanelName(Menus menu) {
		// Only an exact ModeSelect matches here. Combined flags go through ToString, so
		// PurchaseConfirmation | PurchaseCoins gives "Purchase Confirmation, Purchase Coins".
		if(menu == Menus.ModeSelect) {
			return "Main Menu";
		}
		// PlayerSelect reads "Player Select".
		return Regex.Replace(menu.ToString(), "(\\B[A-Z])", " $1");
	}
	
	public static string GetAdventureName(int mission) {
		return "Mission " + mission;
	}
	
	public static string GetAdventureTypeName(MissionType type) {
		switch(type) {
			case MissionType.TimeTrial: return "Time Trial";
			case MissionType.Collect: return "Collector";
			// Any other type, Race included, reads "Race".
			default: return "Race";
		}
	}
	
	public static string GetAdventureDescription(MissionType type) {
		switch(type) {
			case MissionType.TimeTrial: return "Reach the finish before the clock runs out.";
			case MissionType.Collect: return "Pick up every coin on the track.";
			default: return "Cross the line ahead of every rival.";
		}
	}
	
	public static string GetLabel(LabelID label) {
		return label.ToString();
	}
}
