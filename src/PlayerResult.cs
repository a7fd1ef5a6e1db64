/*
 * Data holder for one player's result row: id, labels, avatar and spacing.
 */
using UnityEngine;

public sealed class PlayerResult : MonoBehaviour {
	public int playerId;
	public UILabel position;
	public UILabel info;
	public UILabel player;
	public UISprite avatar;
	public float interval = 100f;
}
