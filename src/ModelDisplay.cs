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
		var pd = PersistentData.Sing;		
		var p = (uint) player;
		
		//Indicate the player that is controlling the avatar being mouse overed
		indicatorIcon.transform.localPosition = (5.5f +  11f * p - 22f) * Vector3.right + Vector3.up * 0.5f;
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
}
