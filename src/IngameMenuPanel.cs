using UnityEngine;

/// <summary>A panel of the race level, shown while IngameMenu is its MenuType.</summary>
public abstract class IngameMenuPanel : MonoBehaviour {
	public abstract IngameMenus MenuType { get; }
	
	public virtual void Show(int delta) {
		gameObject.SetActive(true);
	}
	
	public virtual void Hide(int delta) {
		gameObject.SetActive(false);
	}
}
