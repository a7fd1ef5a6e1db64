// The host's part, as Unity would play it: builds each level's objects (the scene Unity would load,
// with blank art), steps frames and passes on clicks and hovers. The tests build levels through it too.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Levels has no fields apart from the FRAME constant. Every method works on the live objects, so
/// Find, Click and Hover act on whichever level Build last filled.
/// </summary>
public static class Levels {
	/// <summary>
	/// The length in seconds of one stepped frame. Wait moves time forward only in whole steps of
	/// this size, so 0.05 gives twenty steps for each second.
	/// </summary>
	public const float FRAME = 0.05f;

	/// <summary>Starts the program: the menu level loads.</summary>
	public static void Start() {
		// This is set before the first LoadLevel, so that load can already reach Build to create
		// the menu objects.
		Engine.LevelBuilder = Build;
		Application.LoadLevel(PauseController.MENU_LEVEL);
		// One frame is stepped straight after the load request.
		Wait(FRAME);
	}

	public static void Wait(float seconds) {
		// Whole frames are stepped until the time passed reaches seconds less 0.001. The margin
		// stops float error from adding an extra step. For example, Wait(0.5f) steps at t = 0,
		// 0.05 … 0.45, which is ten steps, and Wait(0.6f) steps twelve times. Zero or a negative
		// value steps nothing. A value below one frame, such as 0.03, still steps once.
		for(var t = 0f; t < seconds - 0.001f; t += FRAME) {
			Engine.Step(FRAME);
		}
	}

	/// <summary>The live object of that name; "Name#2" is the third of that name, in creation order.</summary>
	public static GameObject Find(string name) {
		// "Name#2" is split into the name and a zero-based index; with no # the index is 0. Every
		// live Transform is searched. ElementAt throws when there are fewer matches than the
		// index, and int.Parse throws when the text after # is not a number.
		var parts = name.Split('#');
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject)
			.Where(g => g.name == parts[0]).ElementAt(parts.Length > 1 ? int.Parse(parts[1]) : 0);
	}

	public static void Click(string name) {
		// SendMessage calls OnClick on every script of the object. DontRequireReceiver makes an
		// object with no such method ignore the click instead of reporting an error.
		Find(name).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	public static void Hover(string name) {
		// Hovering only moves the UI selection to the object; nothing is sent to the object
		// itself.
		UICamera.selectedObject = Find(name);
	}

	/// <summary>The menu level, or for any other name the stand-in for a race level.</summary>
	static void Build(string level) {
		// Each build adds its own PersistentData. That class's Awake destroys every copy after the
		// first, so the state from earlier levels survives a load.
		Add<PersistentData>("Persistent Data", null);
		Add<UICamera>("UI Camera", null);
		// Any level name other than the menu's gets the race objects, so whatever track name the
		// menu loads still builds.
		if(level == PauseController.MENU_LEVEL) {
			BuildMenu();
		} else {
			BuildRace();
		}
	}

	static GameObject Make(string name, GameObject parent) {
		var go = new GameObject(name);
		// A null or destroyed parent leaves the object at the scene root, because Unity's bool
		// test on GameObject is false for both.
		if(parent) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Each call makes a fresh object, so each component added this way sits alone on an object
	/// named after it.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// UIButtonMessage names a target and the method to reach there. Sound and key navigation parts
	/// are added to the same object. The UIButtonKeys is returned so that callers can link
	/// selectOnUp and selectOnDown between buttons.
	/// </summary>
	static UIButtonKeys Button(string name, GameObject parent, GameObject target, string functionName) {
		var message = Add<UIButtonMessage>(name, parent);
		message.target = target;
		message.functionName = functionName;
		message.gameObject.AddComponent<UIButtonSound>();
		return message.gameObject.AddComponent<UIButtonKeys>();
	}

	static void BuildMenu() {
		// Prefabs are kept under an inactive object, so nothing finds or runs them.
		var prefabs = Make("Prefabs", null);
		prefabs.SetActive(false);
		var controller = Add<MenuController>("Menu Controller", null);
		var root = controller.gameObject;
		controller.navigateForward = new AudioClip { name = "Forward" };
		controller.navigateBackward = new AudioClip { name = "Backward" };
		controller.saveTitle = Add<UILabel>("Save Title", root).gameObject;
		controller.saveSprite = Add<UISprite>("Save Sprite", root).gameObject;
		controller.backTab = Make("Back Tab", root);
		controller.backBar = Make("Back Bar", root);
		controller.backNav = Button("Back", root, root, "NavBack").gameObject;
		controller.backLabel = Add<UILabel>("Back Label", root);
		controller.anchor = Make("Anchor", root);
		controller.trackPreview = Add<UISprite>("Track Preview", root);
		controller.title = Add<UILabel>("Title", root);
		controller.mainMenuBackground = Add<UISprite>("Main Menu Background", root);
		controller.wallpaper = Add<UITexture>("Wallpaper", root);
		controller.shopButton = Button("Shop", root, root, "OpenShop").gameObject;
		controller.wallpaperScrollSpeed = 0.05f;
		// Six panel prefabs are listed, each built under the inactive Prefabs object. The purchase
		// panel gets no child widgets.
		controller.menus = new List<MenuPanel> {
			ModeSelectPrefab(prefabs), PlayerSelectPrefab(prefabs), VehicleSelectPrefab(prefabs),
			MissionSelectPrefab(prefabs), ShopPrefab(prefabs), Add<PurchaseMenu>("Purchase", prefabs)
		};
	}

	static MenuPanel ModeSelectPrefab(GameObject prefabs) {
		var panel = Add<ModeSelect>("Mode Select", prefabs);
		var root = panel.gameObject;
		panel.center = Add<UIAnchor>("Center", root);
		// All four mode buttons send the same Select message to the panel, so the panel must tell
		// them apart itself.
		panel.quickPlay = Button("Quick Play", root, root, "Select");
		panel.tournament = Button("Tournament", root, root, "Select");
		panel.adventure = Button("Adventure", root, root, "Select");
		var settings = Button("Settings", root, root, "Select");
		// The key links work as follows. Down from Quick Play reaches Tournament, and down from
		// Adventure reaches Settings. Up from Tournament reaches Quick Play, and up from both
		// Adventure and Settings reaches Tournament.
		panel.quickPlay.selectOnDown = panel.tournament;
		panel.tournament.selectOnUp = panel.quickPlay;
		panel.adventure.selectOnUp = panel.tournament;
		panel.adventure.selectOnDown = settings;
		settings.selectOnUp = panel.tournament;
		return panel;
	}

	static MenuPanel PlayerSelectPrefab(GameObject prefabs) {
		var panel = Add<PlayerSelect>("Player Select", prefabs);
		var root = panel.gameObject;
		root.AddComponent<MultiInputController>();
		// The display and option prefabs sit under Prefabs rather than under the panel, so they
		// stay inactive with the other prefabs.
		panel.playerPrefab = DisplayPrefab<CharacterCostumeSelection>("Character Selection", prefabs);
		panel.characterPrefab = OptionPrefab<CharacterOption>("Character", prefabs);
		panel.playersContainer = Make("Players", root);
		panel.charactersContainer = Make("Characters", root);
		panel.characterCollectionContainer = Make("Character Collection", root);
		// The button's target is left null; the panel keeps only its UIButtonMessage.
		panel.continueMessage = Button("Continue", root, null, "Continue").GetComponent<UIButtonMessage>();
		return panel;
	}

	static MenuPanel VehicleSelectPrefab(GameObject prefabs) {
		var panel = Add<VehicleSelect>("Vehicle Select", prefabs);
		var root = panel.gameObject;
		root.AddComponent<MultiInputController>();
		panel.vehiclePrefab = DisplayPrefab<CharacterVehicleSelection>("Vehicle Selection", prefabs);
		panel.vehicleOptionPrefab = OptionPrefab<VehicleOption>("Vehicle", prefabs);
		panel.playersContainer = Make("Players", root);
		panel.vehiclesContainer = Make("Vehicles", root);
		return panel;
	}

	/// <summary>
	/// Every ModelDisplay gets the same children whatever its type, so the costume displays and
	/// vehicle displays are built alike.
	/// </summary>
	static T DisplayPrefab<T>(string name, GameObject parent) where T : ModelDisplay {
		var display = Add<T>(name, parent);
		var root = display.gameObject;
		display.dropShadow = Make("Drop Shadow", root);
		display.indicatorIcon = Add<UISprite>("Player Marker", root).gameObject;
		display.indicatorBar = Add<UISprite>("Indicator Bar", root);
		display.indicator = Make("Indicator", root);
		display.leftArrow = Make("Left Arrow", root);
		display.modelContainer = Make("Model", root);
		display.rightArrow = Make("Right Arrow", root);
		display.confirm = Make("Tick", root);
		return display;
	}

	/// <summary>
	/// Every Option gets the same sprites and cost label, plus the input and colour parts on its
	/// root.
	/// </summary>
	static T OptionPrefab<T>(string name, GameObject parent) where T : Option {
		var option = Add<T>(name, parent);
		var root = option.gameObject;
		root.AddComponent<MultiInputButton>();
		root.AddComponent<UIButtonColor>();
		option.background = Add<UISprite>("Background", root);
		option.foreground = Add<UISprite>("Foreground", root);
		option.lockedSprite = Add<UISprite>("Lock", root);
		option.costLabel = Add<UILabel>("Cost", root);
		return option;
	}

	static MenuPanel MissionSelectPrefab(GameObject prefabs) {
		var panel = Add<MissionSelect>("Mission Select", prefabs);
		var root = panel.gameObject;
		panel.anchor = Make("Missions", root);
		// The mission option prefab sits under Prefabs, not under the panel. Its background is
		// scaled to 200 by 40.
		var option = Add<MissionOption>("Mission", prefabs);
		option.gameObject.AddComponent<UIButtonColor>();
		option.buttonKeys = option.gameObject.AddComponent<UIButtonKeys>();
		option.label = Add<UILabel>("Label", option.gameObject);
		option.background = Add<UISprite>("Background", option.gameObject);
		option.background.transform.localScale = new Vector3(200f, 40f, 1f);
		option.lockSprite = Add<UISprite>("Lock", option.gameObject);
		panel.missionOptionPrefab = option;
		// This display is a child of the panel and is marked isAdventure.
		// CharacterCostumeSelection then shows no player indicator for it, and
		// CharacterOption.Selection passes over it.
		panel.playerAvatar = DisplayPrefab<CharacterCostumeSelection>("Mission Character", root);
		panel.playerAvatar.isAdventure = true;
		for(var i = 0; i < 3; i++) {
			panel.stars.Add(Add<UISprite>("Star", root));
		}
		panel.title = Add<UILabel>("Mission Title", root);
		panel.info = Add<UILabel>("Mission Info", root);
		// This fills the ten missions: mission index i gets character i, mission type i % 3,
		// vehicle mode i % 2 and track number i + 1. For example, index 4 gets character 4,
		// TimeTrial, Road and track 5.
		for(var i = 0; i < 10; i++) {
			panel.missionCharacterAssociations.Add((Character) i);
			panel.missionTypeAssociations.Add((MissionType) (i % 3));
			panel.missionVehicleAssociations.Add((VehicleMode) (i % 2));
			panel.missionTrackAssociations.Add(i + 1);
		}
		Button("Confirm", root, root, "Confirm");
		return panel;
	}

	static MenuPanel ShopPrefab(GameObject prefabs) {
		var panel = Add<PurchaseItemMenu>("Coin Shop", prefabs);
		var root = panel.gameObject;
		panel.coinPanel = Make("Coins", root);
		// The coin sprite is a prefab with its spriteName set. Describe lists only sprites that
		// have a name.
		panel.coinSprite = Add<UISprite>("Coin", prefabs);
		panel.coinSprite.spriteName = "Coin";
		panel.creditLabel = Add<UILabel>("Credit", root);
		panel.itemParent = Make("Packs", root);
		var item = Add<PurchaseableItem>("Pack", prefabs);
		item.gameObject.AddComponent<UIButtonColor>();
		item.buttonKeys = item.gameObject.AddComponent<UIButtonKeys>();
		item.label = Add<UILabel>("Price", item.gameObject);
		item.background = Add<UISprite>("Background", item.gameObject);
		panel.itemPrefab = item;
		Button("Deny", root, root, "Deny");
		return panel;
	}

	/// <summary>Stands in for a race level: what the race does is not in this code, only its menus.</summary>
	static void BuildRace() {
		// The panels go under the controller because PauseController searches only its own
		// children, inactive ones included, for panels to show or hide.
		var controller = Add<PauseController>("Pause Controller", null);
		var root = controller.gameObject;
		Button("Pause", root, root, "Pause");
		var pause = Add<PauseMenu>("Pause Menu", root);
		// The resume button's object is kept on the pause menu.
		pause.resume = Button("Resume", pause.gameObject, pause.gameObject, "UnPause").gameObject;
		Button("Main Menu", pause.gameObject, pause.gameObject, "LoadMainMenu");
		Button("Settings", pause.gameObject, pause.gameObject, "LoadSettingsMenu");
		var results = Add<MissionResults>("Mission Results", root);
		results.continueButton = Button("Continue", results.gameObject, results.gameObject, "Continue");
	}
}
