/*
 * Lets each human player move a separate selection over MultiInputButtons. Each frame, Update
 * reads every player's menu directions, follows the current button's neighbour links, forwards key
 * presses as OnKey, and sends OnClick on select. The static selected list holds one button per
 * player slot, and lastPlayerInput tells hover and click handlers which player acted. SetSelection
 * keeps hover highlights correct when players share a button, and OnShow and OnHide switch the
 * controller on and off with its panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class MultiInputController : MonoBehaviour {
	List<float> horizontalInputs;
	List<float> verticalInputs;
	
	/// <summary>
	/// Static so buttons reach it without a reference; the static constructor fills ten null slots
	/// so indexing by player up to 9 stays in range.
	/// </summary>
	public static List<MultiInputButton> selected;
	public static int lastPlayerInput;
	
    static MultiInputController() {
        selected = new List<MultiInputButton>();
        for(var i = 0; i < 10; i++) {
            selected.Add(null);
        }
    }
	
	PersistentData pd;
	MultiInputButton selectedButton;
	MultiInputButton newSelection;
	
	void Awake() {
		lastPlayerInput = 0;
		horizontalInputs = new List<float>();
		verticalInputs = new List<float>();
		
		for(var i = 0; i < 10; i++) {
			horizontalInputs.Add(0);
			verticalInputs.Add(0);
			// Static slots outlive an instance, so each new controller clears selections left from
			// before.
			selected[i] = null;
		}
	}
	
	public void OnShow() {
		enabled = true;
	}
	
	public void OnHide() {
		enabled = false;
	}
	
	public void SetSelection(int player, MultiInputButton button) {
		lastPlayerInput = player;
		var selectedButton = selected[player];
		if(selectedButton) {
			// The count includes this player's own slot, so if another player is also on the old
			// button the count is 2 and its highlight stays.
			if(selected.Count(s => s == selectedButton) < 2)
				selectedButton.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
		}
		selected[player] = button;
		button.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
	}
	
	void Update() {
		// Cleared every frame so the standard single-selection navigation does not act alongside
		// this one.
		UICamera.selectedObject = null;		
		pd = PersistentData.Sing;

	    for(var player = pd.HumanPlayers.Count - 1; player >= 0; player--) {
			
			// Record the player whose input we are dealing with
			lastPlayerInput = player;
			
			selectedButton = selected[player];
			newSelection = selected[player];
			
			// A player with no selection has no input handled.
			if(selectedButton != null) {
				
				// Handle key input
				if(InputManager.MenuRight((uint)player)) {
					if(selectedButton.selectOnRight != null) {
						newSelection = selectedButton.selectOnRight;
					}
					selectedButton.SendMessage("OnKey", KeyCode.RightArrow, SendMessageOptions.DontRequireReceiver);
				} else if(InputManager.MenuLeft((uint)player)) {
					if(selectedButton.selectOnLeft != null) {
						newSelection = selectedButton.selectOnLeft;
					}
					selectedButton.SendMessage("OnKey", KeyCode.LeftArrow, SendMessageOptions.DontRequireReceiver);
				}
								
				// Vertical input is checked separately from horizontal, so if right and up come in
				// the same frame, both keys are forwarded and the up neighbour wins.
				if(InputManager.MenuUp((uint)player)) { 
					if(selectedButton.selectOnUp != null) {
						newSelection = selectedButton.selectOnUp;
					}
					selectedButton.SendMessage("OnKey", KeyCode.UpArrow, SendMessageOptions.DontRequireReceiver);
				} else if(InputManager.MenuDown((uint)player)) { 
					if(selectedButton.selectOnDown != null) {
						newSelection = selectedButton.selectOnDown;
					}
					selectedButton.SendMessage("OnKey", KeyCode.DownArrow, SendMessageOptions.DontRequireReceiver);
				}			
				
				if(!selectedButton.Equals(newSelection)) {
					SetSelection(player, newSelection);
				}
				
	            // Handle button click
	            if(InputManager.MenuSelectButtonDown((uint)player) || (player == 0 && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))) {
	                // OnClick goes to the button held at the start of the frame, and returning
	                // skips the lower-numbered players for this frame.
	                selectedButton.SendMessage("OnClick");
	                lastPlayerInput = 0;
					return;
	            }
	        }
		}
		
		// Reset so pointer hovers after the loop count as player 0.
		lastPlayerInput = 0;
	}
}
