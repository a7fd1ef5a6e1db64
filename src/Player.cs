using System.Collections.Generic;

public sealed class Player {
	public PlayerType type = PlayerType.Computer;
	public float uiVolume = 1f;
	public Character adventureCharacter;
	/// <summary>The costume each character wears for this player.</summary>
	public readonly Dictionary<Character, int> avatarMaterials = new Dictionary<Character, int>();
	/// <summary>The vehicle design this player drives in each vehicle mode.</summary>
	public readonly Dictionary<VehicleMode, VehicleDesign> playerVehicles = new Dictionary<VehicleMode, VehicleDesign>();
	public int position;
	public int tourPlaceholder;
	public int tourPlaceholderLastRace;
	/// <summary>The stars won in each of the ten missions.</summary>
	public readonly List<int> missionScores = new List<int>(new int[10]);
	
	Character character;
	
	public Player(Character character) {
		this.character = character;
		foreach(Character c in EnumUtil.GetValues(typeof(Character))) {
			avatarMaterials[c] = 0;
		}
		foreach(VehicleMode mode in EnumUtil.GetValues(typeof(VehicleMode))) {
			playerVehicles[mode] = (VehicleDesign) 0;
		}
	}
	
	/// <summary>
	/// The character this player races with: the mission's one in Adventure, else the one chosen on
	/// Player Select.
	/// </summary>
	public Character Character {
		get { return PersistentData.Sing.Mode == Mode.Adventure ? adventureCharacter : character; }
		set { character = value; }
	}
}
