/*
 * A button several players can select at once; its links name each direction's neighbour, and a
 * pointer hover makes it the last-acting player's selection.
 */
using UnityEngine;

public sealed class MultiInputButton : MonoBehaviour {
	public MultiInputButton selectOnLeft;
	public MultiInputButton selectOnRight;
	public MultiInputButton selectOnUp;
	public MultiInputButton selectOnDown;
	
	void OnHover(bool rollover) {
		if(rollover && MultiInputController.selected[MultiInputController.lastPlayerInput] != this) {
			this.Find<MultiInputController>().SetSelection(MultiInputController.lastPlayerInput, this);
		}
	}
}
