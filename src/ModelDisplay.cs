using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public abstract class ModelDisplay : MonoBehaviour {
	public enum MenuState {
		ModelSelect,
		MaterialSelect,
		Complete
	}
	
	/// <summary>
	/// Each subclass builds its own player indicator, given every display of the same concrete type
	/// so it can be arranged among them.
	/// </summary>
	internal abstract void InstantiatePlayerIndicator(IEnumerable<ModelDisplay> displays);
	
	public GameObject dropShadow;
	public GameObject indicatorIcon;
	public UISprite indicatorBar;
	public GameObject indicator;
	
	//Arrow indicators
	public GameObject leftArrow;
	public GameObject modelContainer;
	public GameObject rightArrow;
	public GameObject confirm;
	
	public int player;
	public MenuState state = MenuState.ModelSelect;
	
	protected UISprite playerIconInstance;
	protected GameObject playerIndicatorInstance;
	
	protected GameObject currentModel;
	protected abstract Menus NextMenu { get; }
	
	/// <summary>The option this display's player has picked.</summary>
	protected Option option;
	
	/// <summary>Stores the picked option's value with its costume moved by delta, and shows it.</summary>
	protected abstract void StepCostume(int delta);
	
	protected void Init() {
		SetSpriteColor(gameObject);
		IndicatePlayer();
		HideArrows();
		UpdateIconArrangement();
	}
	
	void SetSpriteColor(GameObject go) {
		var sprites = go.GetComponentsInChildren<UISprite>(true);
		foreach(var sprite in sprites) {
			// Takes the player's colour but keeps each sprite's own alpha, so faded sprites stay
			// faded.
			var color = PersistentData.Sing.playerColours[player];
			color.a = sprite.color.a;
			sprite.color = color;
		}
	}
	
	void IndicatePlayer() {
		//Indicate the player that is controlling the avatar being mouse overed
		indicatorIcon.transform.localPosition = (5.5f +  11f * player - 22f) * Vector3.right + Vector3.up * 0.5f;
	}
	
	public void HideArrows() {
		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
		confirm.SetActive(false);
		indicator.SetActive(false);
	}
	
	public void ShowArrows() {
		leftArrow.SetActive(true);
		rightArrow.SetActive(true);
		confirm.SetActive(false);
		indicator.SetActive(false);
	}
	
	protected void UpdateIconArrangement() {
		// Only displays of exactly this runtime type are rearranged, so other kinds of display on
		// screen are ignored.
		var avatars = this.FindMany<ModelDisplay>().Where(m => m.GetType() == GetType()).ToList();
		if(avatars.Any()) {
			avatars.ForEach(p => p.InstantiatePlayerIndicator(avatars));
		}
	}
	
	protected void DisposePlayerIndicator() {
		if(playerIndicatorInstance) {
			Destroy(playerIndicatorInstance);
		}
		
		if(playerIconInstance) {
			Destroy(playerIconInstance.gameObject);
		}
	}
	
	public void Back() {
		state = MenuState.ModelSelect;
		HideArrows();
		UpdateIconArrangement();
	}
	
	/// <summary>
	/// An option handed on by the player: the first picks it, and its costume is chosen next; the
	/// second completes. When every human player is complete, NextMenu opens.
	/// </summary>
	public void Choose(Option chosen) {
		if(state == MenuState.ModelSelect && !chosen.locked) {
			option = chosen;
			state = MenuState.MaterialSelect;
			ShowArrows();
			StepCostume(0);
			UpdateIconArrangement();
		} else if(state == MenuState.MaterialSelect) {
			state = MenuState.Complete;
			HideArrows();
			confirm.SetActive(true);
			var displays = this.FindMany<ModelDisplay>().Where(m => m.GetType() == GetType());
			if(displays.Count(m => m.state == MenuState.Complete) >= PersistentData.Sing.HumanPlayers.Count) {
				PersistentData.Sing.Menu = NextMenu;
			}
		}
	}
	
	/// <summary>Left and right step the costume while it is being chosen.</summary>
	public void StepCostume(KeyCode key) {
		if(state == MenuState.MaterialSelect && (key == KeyCode.LeftArrow || key == KeyCode.RightArrow)) {
			StepCostume(key == KeyCode.RightArrow ? 1 : -1);
		}
	}
	
	/// <summary>Puts a model into the model container; the art is a blank placeholder named after it.</summary>
	protected void ShowModel(string modelName) {
		if(currentModel) {
			Destroy(currentModel);
		}
		currentModel = new GameObject(modelName);
		currentModel.transform.parent = modelContainer.transform;
	}
	
	/// <summary>Marks the picked option, arranged among the players who picked the same one.</summary>
	protected void IndicateOption(IEnumerable<ModelDisplay> displays) {
		DisposePlayerIndicator();
		if(state == MenuState.ModelSelect) return;
		var sharing = displays.Where(d => d.state != MenuState.ModelSelect && d.option == option).ToList();
		playerIndicatorInstance = indicatorIcon.InstantiateToParentLocal(option.transform);
		playerIndicatorInstance.transform.localPosition = 11f * (sharing.IndexOf(this) - (sharing.Count - 1) / 2f) * Vector3.right;
	}
}
