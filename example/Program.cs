// The example: plays the host's part. It starts the menu level, then reads commands from standard
// input, one a line, and after each steps frames and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The invariant culture makes number parsing for wait, and number printing, use a dot
		// whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The save folder is the first argument or "save", made absolute. It is created before
		// Levels.Start, since PersistentData reads save.txt from it when it wakes.
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("save folder: " + Application.persistentDataPath);
		Levels.Start();
		// Half a second, which is ten frames, is stepped before the first description.
		Levels.Wait(0.5f);
		Console.WriteLine(Describe());
		string line;
		while((line = Console.ReadLine()) != null) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without stepping any frames.
			if(line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				// The line is split at the first space only. "click Pause Menu" gives the command
				// click and the argument "Pause Menu", and a line with no space gets an empty
				// argument.
				Run(line.Split(new[] { ' ' }, 2)[0], line.Contains(" ") ? line.Substring(line.IndexOf(' ') + 1) : string.Empty);
			} catch(Exception e) {
				// A failing command only prints its message; the loop still steps frames and
				// describes the screen.
				Console.WriteLine("error: " + e.Message);
			}
			Levels.Wait(0.6f);
			Console.WriteLine(Describe());
		}
	}

	static void Run(string command, string argument) {
		var data = PersistentData.Sing;
		switch(command) {
			case "click": Levels.Click(argument); break;
			case "hover": Levels.Hover(argument); break;
			// Enum.Parse needs a KeyCode name in the right case; an unknown name throws and is
			// printed as an error.
			case "key": Engine.PressKey((KeyCode) Enum.Parse(typeof(KeyCode), argument)); break;
			case "button": Engine.PressButton(argument); break;
			case "wait": Levels.Wait(float.Parse(argument)); break;
			case "humans":
				// Controllers joining is not in this code: the first N players are human.
				for(var i = 0; i < data.players.Count; i++) {
					// For example, "humans 2" makes players 0 and 1 human and players 2 and 3
					// computer.
					data.players[i].type = i < int.Parse(argument) ? PlayerType.Human : PlayerType.Computer;
				}
				break;
			// The race is not in this code: it only ends, with the mission results, when told.
			case "finish": data.IngameMenu = IngameMenus.MissionResults; break;
			default: throw new ArgumentException("unknown command " + command);
		}
	}

	static string Describe() {
		var data = PersistentData.Sing;
		// On the race level no MenuController exists, so the title and shop parts are left out of
		// the text.
		var controller = (MenuController) UnityEngine.Object.FindObjectOfType(typeof(MenuController));
		var text = "level " + Application.loadedLevelName + " | menu " + data.Menu
			+ (controller ? " \"" + controller.title.text + "\" | shop button " + (controller.shopButton.activeSelf ? "shown" : "hidden") : string.Empty)
			+ " | history " + MenuController.MenuHistory.Count + " | selected " + (UICamera.selectedObject ? UICamera.selectedObject.name : "none")
			+ "\nmode " + data.Mode + " | edition " + Prefs.VERSION_TYPE + " | track " + data.CurrentTrack.name
			+ " | credit " + data.purchases.Credit + " | in-game " + data.IngameMenu + " | time scale " + Time.timeScale;
		// The loop counts human players but reads players and MultiInputController.selected from
		// index 0 upward.
		for(var i = 0; i < data.HumanPlayers.Count; i++) {
			var p = data.players[i];
			var on = MultiInputController.selected[i];
			text += "\nP" + (i + 1) + " " + p.Character + " costume " + p.avatarMaterials[p.Character]
				+ ", vehicle " + p.playerVehicles[data.VehicleMode]
				+ (on ? " | on " + (on.GetComponent<CharacterOption>() ? on.GetComponent<CharacterOption>().character.ToString() : on.GetComponent<VehicleOption>().vehicle.ToString()) : string.Empty);
		}
		foreach(ModelDisplay d in UnityEngine.Object.FindObjectsOfType(typeof(ModelDisplay))) {
			// The shown model is the first Transform whose parent is the model container. When
			// there is none, only the state is printed.
			var model = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().FirstOrDefault(t => t.parent == d.modelContainer.transform);
			text += "\n" + d.name + " P" + (d.player + 1) + " " + d.state + (model ? ": " + model.name : string.Empty);
		}
		// Only labels and sprites with alpha above zero count, and only those with text or a
		// sprite name. Sprites with the same name are merged, so three visible Coin sprites print
		// as "Coin x3".
		var labels = UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.alpha > 0f && l.text.Length > 0);
		var sprites = UnityEngine.Object.FindObjectsOfType(typeof(UISprite)).Cast<UISprite>().Where(s => s.alpha > 0f && s.spriteName.Length > 0)
			.GroupBy(s => s.spriteName).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : string.Empty));
		return text + "\nlabels: " + string.Join(" | ", labels.Select(l => l.text).ToArray())
			+ "\nsprites: " + string.Join(" | ", sprites.ToArray());
	}
}
