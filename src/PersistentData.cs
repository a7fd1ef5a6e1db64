using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's state, kept across levels: menus, mode, players, tracks and purchases. Credit, bought
/// items and mission scores are saved to a small file and read back when the program starts.
/// </summary>
public sealed class PersistentData : MonoBehaviour {
	public static PersistentData Sing;
	
	public event EventHandler<MenuEvent> MenuChanged;
	public event EventHandler IngameMenuChanged;
	public event EventHandler Saved;
	
	public Mode Mode;
	public VehicleMode VehicleMode;
	// Choosing a track for Quick Play and Tournament is not in this code, so they race the first one.
	public readonly List<Track> selectedTracks = new List<Track> { new Track { trackNumber = 1, name = "Track 01" } };
	public readonly List<Player> players = new List<Player>();
	public readonly List<Color> playerColours = new List<Color> {
		new Color(1f, 0.2f, 0.2f, 1f), new Color(0.2f, 0.4f, 1f, 1f), new Color(0.2f, 0.8f, 0.2f, 1f), new Color(1f, 0.9f, 0.2f, 1f)
	};
	public readonly Purchases purchases = new Purchases();
	
	Menus menu = Menus.ModeSelect;
	IngameMenus ingameMenu;
	
	void Awake() {
		// The menu level holds a copy too; the one kept from an earlier level wins.
		if(Sing) {
			Destroy(gameObject);
			return;
		}
		Sing = this;
		DontDestroyOnLoad(gameObject);
		for(var i = 0; i < 4; i++) {
			players.Add(new Player((Character) i));
		}
		players[0].type = PlayerType.Human;
		Load();
	}
	
	public Menus Menu {
		get { return menu; }
		set {
			menu = value;
			if(MenuChanged != null) MenuChanged(this, new MenuEvent { Menu = value });
		}
	}
	
	public IngameMenus IngameMenu {
		get { return ingameMenu; }
		set {
			ingameMenu = value;
			if(IngameMenuChanged != null) IngameMenuChanged(this, EventArgs.Empty);
		}
	}
	
	public Track CurrentTrack {
		get { return selectedTracks.First(); }
	}
	
	public List<Player> HumanPlayers {
		get { return players.Where(p => p.type == PlayerType.Human).ToList(); }
	}
	
	static string SavePath {
		get { return Path.Combine(Application.persistentDataPath, "save.txt"); }
	}
	
	/// <summary>Writes three lines: the credit, the bought items, and player one's mission scores.</summary>
	public void Save() {
		File.WriteAllLines(SavePath, new[] {
			purchases.Credit.ToString(),
			string.Join(" ", purchases.bought.ToArray()),
			string.Join(" ", players[0].missionScores.Select(s => s.ToString()).ToArray())
		});
		if(Saved != null) Saved(this, EventArgs.Empty);
	}
	
	void Load() {
		if(!File.Exists(SavePath)) return;
		var lines = File.ReadAllLines(SavePath);
		purchases.Credit = uint.Parse(lines[0]);
		purchases.bought.AddRange(lines[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		var scores = lines[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for(var i = 0; i < scores.Length && i < players[0].missionScores.Count; i++) {
			players[0].missionScores[i] = int.Parse(scores[i]);
		}
	}
}
