using System;

/// <summary>
/// One bit a menu. ModeSelect, the main menu, also carries the Wallpaper bit, which shows the main
/// menu background. The track preview shows for AdventureStageSelect up to, not including, Game.
/// </summary>
[Flags]
public enum Menus {
	ModeSelect = 1 | Wallpaper,
	PlayerSelect = 1 << 1,
	VehicleSelect = 1 << 2,
	Settings = 1 << 3,
	PurchaseItem = 1 << 4,
	PurchaseConfirmation = 1 << 5,
	PurchaseCoins = 1 << 6,
	AdventureStageSelect = 1 << 7,
	MissionSelect = 1 << 8,
	Game = 1 << 9,
	Wallpaper = 1 << 10,
	OnlineFlag = 1 << 11
}

public enum IngameMenus {
	None,
	Intro,
	Instructions,
	Pause,
	Settings,
	ConfirmNavigation,
	MissionResults
}

public enum Mode {
	QuickPlay,
	Tournament,
	Adventure
}

public enum VehicleMode {
	Road,
	Air
}

public enum MissionType {
	Race,
	TimeTrial,
	Collect
}

/// <summary>The first four are free; Other stands for an empty grid cell and is always locked.</summary>
public enum Character {
	HelloKitty,
	Keroppi,
	BadtzMaru,
	Cinnamoroll,
	Purin,
	Hangyodon,
	TuxedoSam,
	Chococat,
	MyMelody,
	Kuromi,
	Other
}

/// <summary>The first design is free; Other stands for an empty grid cell and is always locked.</summary>
public enum VehicleDesign {
	Classic,
	Sport,
	Monster,
	Rocket,
	Other
}

public enum MobileGameVersion {
	Lite,
	Standard,
	Release,
	Premium
}

public enum PlayerType {
	Human,
	Computer
}

public enum PurchaseMode {
	Adventure
}

public enum LabelID {
	Credit
}
