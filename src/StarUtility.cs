/// <summary>Which missions, characters and vehicle designs are locked.</summary>
public static class StarUtility {
	/// <summary>Mission i is open when it is the first, the one before it has a score, or it is bought.</summary>
	public static bool DetermineAdventureLock(int mission) {
		var data = PersistentData.Sing;
		return mission != 0 && data.players[0].missionScores[mission - 1] <= 0
			&& !data.purchases.bought.Contains(Purchases.MissionItem(mission));
	}
	
	public static bool DetermineCharacterLock(int character, Option option) {
		return character == (int) Character.Other || DetermineLock(Purchases.CharacterItem((Character) character), option);
	}
	
	public static bool DetermineVehicleLock(int design, Option option) {
		return design == (int) VehicleDesign.Other || DetermineLock(Purchases.VehicleItem((VehicleDesign) design), option);
	}
	
	/// <summary>An item is locked unless it is free or bought; a locked one shows its price.</summary>
	static bool DetermineLock(string item, Option option) {
		var purchases = PersistentData.Sing.purchases;
		var locked = purchases.prices.ContainsKey(item) && !purchases.bought.Contains(item);
		if(locked) {
			option.costLabel.text = "(KC) " + purchases.prices[item];
		}
		return locked;
	}
}
