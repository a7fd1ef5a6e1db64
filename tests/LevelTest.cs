using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh, as the example does, with a save folder of its own.</summary>
public abstract class LevelTest {
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	protected LevelTest() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Prefs.VERSION_TYPE = MobileGameVersion.Release;
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		Restart();
	}

	/// <summary>Ends the program and starts it again: only the save file is carried over.</summary>
	protected static void Restart() {
		Engine.Reset();
		MenuController.MenuHistory.Clear();
		typeof(MissionSelect).GetField("lastSelectedMission", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Levels.Start();
		Levels.Wait(0.5f);
	}

	protected static PersistentData Data {
		get { return PersistentData.Sing; }
	}

	protected static T Find<T>() where T : Object {
		return (T) Object.FindObjectOfType(typeof(T));
	}

	protected static void Click(string name) {
		Levels.Click(name);
		Levels.Wait(0.6f);
	}

	protected static void Press(string button) {
		Engine.PressButton(button);
		Levels.Wait(0.6f);
	}

	protected static void Press(KeyCode key) {
		Engine.PressKey(key);
		Levels.Wait(0.6f);
	}
}
