/*
 * Reads one press of a player's menu button through Unity's named input buttons. Player index 0
 * maps to "P1", so Select for player 0 reads "P1 Select". Each check is true only in the frame the
 * button goes down.
 */
using UnityEngine;

/// <summary>Each player's menu buttons, named "P1 Left", "P2 Select" and so on.</summary>
public static class InputManager {
	public static bool MenuLeft(uint player) { return Pressed(player, "Left"); }
	public static bool MenuRight(uint player) { return Pressed(player, "Right"); }
	public static bool MenuUp(uint player) { return Pressed(player, "Up"); }
	public static bool MenuDown(uint player) { return Pressed(player, "Down"); }
	public static bool MenuSelectButtonDown(uint player) { return Pressed(player, "Select"); }
	public static bool MenuBackButton(uint player) { return Pressed(player, "Back"); }
	
	static bool Pressed(uint player, string button) {
		return Input.GetButtonDown("P" + (player + 1) + " " + button);
	}
}
