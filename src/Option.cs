using UnityEngine;

public abstract class Option : MonoBehaviour {
	public bool locked;
	public UISprite background;
	public UISprite foreground;
	public UISprite lockedSprite;
	public UILabel costLabel;
	
	protected abstract void OnUnlock();
	
	/// <summary>The selection of the player who acted last, which a click or key on this option goes to.</summary>
	protected abstract ModelDisplay Selection { get; }
	
	void OnClick() {
		Selection.Choose(this);
	}
	
	void OnKey(KeyCode key) {
		Selection.StepCostume(key);
	}
	
	protected void Display() {
		var button = GetComponent<UIButtonColor>();
		
		// Runs first so a subclass can set locked and the cost label before the display state is
		// chosen.
		OnUnlock();
		
		//Display state
		if(locked) {
			
			lockedSprite.alpha = 1f;
			background.alpha = 0.5f;
			foreground.alpha = 1f;
			costLabel.alpha = 1f;
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 0.5f);
			button.enabled = false;
			
		} else {
			
			lockedSprite.alpha = 0f;
			foreground.alpha = 1f;
			background.alpha = 1f;
			costLabel.alpha = 0f;
			button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, 1f);
			button.enabled = true;
		
		}
		
		foreground.MakePixelPerfect();
		foreground.transform.localPosition *= 1.5f; //To fit onto a larger models card
	}
}
