public sealed class Track {
	public MissionType missionType;
	public VehicleMode mode;
	public int trackNumber;
	/// <summary>The name of the level the race loads.</summary>
	public string name;
}
