using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's credit in KC and the lockable items, each with its KC price: missions 1 to 9, the
/// characters after the first four and the vehicle designs after the first.
/// </summary>
public sealed class Purchases {
	public const uint MISSION_PRICE = 140;
	public const uint CHARACTER_PRICE = 500;
	public const uint VEHICLE_PRICE = 400;
	
	public event EventHandler<EventArgs<uint>> CreditChanged;
	
	public readonly Dictionary<string, uint> prices = new Dictionary<string, uint>();
	public readonly List<string> bought = new List<string>();
	uint credit;
	
	public Purchases() {
		for(var i = 1; i < 10; i++) {
			prices.Add(MissionItem(i), MISSION_PRICE);
		}
		foreach(Character c in EnumUtil.GetValues(typeof(Character))) {
			if((int)c >= 4 && c != Character.Other) prices.Add(CharacterItem(c), CHARACTER_PRICE);
		}
		foreach(VehicleDesign v in EnumUtil.GetValues(typeof(VehicleDesign))) {
			if((int)v >= 1 && v != VehicleDesign.Other) prices.Add(VehicleItem(v), VEHICLE_PRICE);
		}
	}
	
	public uint Credit {
		get { return credit; }
		set {
			credit = value;
			if(CreditChanged != null) CreditChanged(this, new EventArgs<uint>(value));
		}
	}
	
	public IEnumerable<string> UnpurchasedItems {
		get { return prices.Keys.Where(item => !bought.Contains(item)); }
	}
	
	/// <summary>The price of all items not bought.</summary>
	public uint TotalPurchasableCost {
		get { return (uint) UnpurchasedItems.Sum(item => (long) prices[item]); }
	}
	
	public static string MissionItem(int mission) {
		return "Mission" + mission;
	}
	
	public static string CharacterItem(Character character) {
		return "Character" + character;
	}
	
	public static string VehicleItem(VehicleDesign design) {
		return "Vehicle" + design;
	}
}
