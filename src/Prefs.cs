public static class Prefs {
	/// <summary>The edition this build is; it sets the size of the character and vehicle grids.</summary>
	public static MobileGameVersion VERSION_TYPE = MobileGameVersion.Release;
}
