/*
 * Base for menu screens that MenuController slides along x. Show cancels running tweens and any
 * pending self-destruction, then moves the panel home. Hide slides it 2000 units per step of delta
 * and destroys it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MenuPanel : MonoBehaviour {

  public MenuController controller;

  public abstract Menus MenuType { get; }

  public void Init(MenuController mController)
  {
    controller = mController;
  }

  public virtual void Show(int delta)
  {
    iTween.Stop(gameObject);
    gameObject.GetComponents<iTween>().ForEach(DestroyImmediate);
    gameObject.MoveTo(transform.localPosition.ScaleBy(0f), 0.5f, 0f);
    // Cancels the destruction started by an earlier Hide, so a panel shown again within half a
    // second survives.
    StopCoroutine("DestroyAfterWait");
    gameObject.GetComponentsInChildren<UIButtonSound>().ForEach(s => s.volume = PersistentData.Sing.players[0].uiVolume);
    controller.SetTitle(LocalisationUtility.GetMenuPanelName(PersistentData.Sing.Menu));
  }

  public virtual void Hide(int delta)
  {
    if(delta == 0) delta = -1;
    iTween.Stop(gameObject);
    gameObject.GetComponents<iTween>().ForEach(DestroyImmediate);
    gameObject.MoveTo(Vector3.right * delta * 2000f, 0.5f, 0f);
    StartCoroutine("DestroyAfterWait");
  }

  private IEnumerator DestroyAfterWait()
  {
    yield return new WaitForSeconds(.5f);
    DestroyImmediate(gameObject);
  }

  public virtual void Back()
  {
    MenuController.Back();
  }
}
