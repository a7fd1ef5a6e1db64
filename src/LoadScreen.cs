/*
 * Loads the named level directly through Application.LoadLevel.
 */
using UnityEngine;

public static class LoadScreen {
	public static void Load(string level) {
		Application.LoadLevel(level);
	}
}
