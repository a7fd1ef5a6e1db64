/*
 * Drives the menu scene. When the shared PersistentData singleton reports a menu change, it slides
 * the old panel out and builds or reuses the new one. It also keeps a static stack of visited
 * menus that outlives any one controller instance. The direction of each slide comes from
 * comparing the stack's size now with lastMenuCount, its size after the previous switch. It also
 * cross-fades wallpaper and background, shows a save indicator on Saved, scrolls the wallpaper
 * each frame and forwards back presses to the current panel.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public sealed class MenuController : MonoBehaviour {
  /// <summary>
  /// The most recent menu sits on top; SwitchMenu pushes here and Back pops.
  /// </summary>
  public readonly static Stack<Menus> MenuHistory = new Stack<Menus>();

  public static Menus LastMenu
  {
    get
    {
      // Stack enumeration starts at the top, so this is the most recently pushed menu; it throws
      // on an empty stack, hence the Any() checks before use.
      return MenuHistory.First();
    }
  }
  
  private MenuPanel currentMenuInstance;
  public AudioClip navigateForward;
  public AudioClip navigateBackward;
  public List<MenuPanel> menus;
  
  public GameObject saveTitle;
  public GameObject saveSprite;
  public GameObject backTab;
  public GameObject backBar;
  public GameObject backNav;
  public UILabel backLabel;
  
  public GameObject anchor;
  
  public UISprite trackPreview;
  
  public UILabel title;
  
  public UISprite mainMenuBackground;
  
  public UITexture wallpaper;

  public GameObject shopButton;

  public float wallpaperScrollSpeed;
  private static readonly Vector2 WallpaperAngleAffector = new Vector2(-1f, 1f);

  private Action go;
  private float timeout;
  private Material wallpaperMat;
  /// <summary>
  /// History size after the last switch; compared with the current size to tell forward navigation
  /// (the stack grew or stayed the same) from back navigation (it shrank).
  /// </summary>
  private int lastMenuCount;
  private bool backWasDownLastFrame;
  private bool backHidden;

  private void Start()
  {
    var data = PersistentData.Sing;
    data.MenuChanged += SwitchMenu;
    // With no history, or a last menu carrying the Wallpaper flag, the background starts shown and
    // the wallpaper hidden, matching what SwitchMenu tweens to for that menu, so the first fade
    // starts from the previous look.
    var lastIsShowingWallpaper = !MenuHistory.Any() || (LastMenu & Menus.Wallpaper) > 0;
    wallpaper.alpha = lastIsShowingWallpaper ? 0 : 1;
    mainMenuBackground.alpha = lastIsShowingWallpaper ? 1 : 0;
    
    SwitchMenu(data.Menu);
    // Zero-duration tweens hide the save indicator at once, before Saved is subscribed.
    TweenAlpha.Begin(saveSprite, 0f, 0f);
    TweenAlpha.Begin(saveTitle, 0f, 0f);
    PersistentData.Sing.Saved += OnSave;
    PersistentData.Sing.Save();
  }

  private void OnSave(object sender, EventArgs e)
  {
    StartCoroutine(ShowSaveIndicator());
  }

  private IEnumerator ShowSaveIndicator()
  {
    TweenAlpha.Begin(saveSprite, 1f, 1f);
    TweenAlpha.Begin(saveTitle, 1f, 1f);
    // Running rotation tweens are stopped and removed first so repeated saves do not stack
    // rotations.
    iTween.Stop(saveSprite);
    saveSprite.GetComponents<iTween>().ForEach(DestroyImmediate);
    saveSprite.RotateBy(Vector3.forward * -3f, 3f, 0f, EaseType.linear);
    // The indicator stays up for one second after its fade-in starts, then fades out over one
    // second.
    yield return new WaitForSeconds(1f);
    TweenAlpha.Begin(saveSprite, 1f, 0f);
    TweenAlpha.Begin(saveTitle, 1f, 0f);
  }

  # region Menu switching
  private void SwitchMenu(object sender, MenuEvent e)
  {
    SwitchMenu(e.Menu);
  }

  private void SwitchMenu(Menus menuType)
  {
    var data = PersistentData.Sing;
    
    backHidden = false;
    
    // Check if we need to show the shop button or not
    if((data.purchases.Credit < data.purchases.TotalPurchasableCost) && !((menuType & Menus.OnlineFlag) > 0))
      shopButton.SetActive(true);
    else
      shopButton.SetActive(false);
    
    // Entering the game leaves the menu scene. Adventure mode starts at the instructions and other
    // modes at the intro. The vehicle mode comes from the first selected track, and First throws
    // if none is selected. The controller destroys itself once loading starts.
    if (menuType == Menus.Game)
    {
      if (data.Mode == Mode.Adventure) {
        data.IngameMenu = IngameMenus.Instructions;
      } else {
        data.IngameMenu = IngameMenus.Intro;
      }
      var singleTrackToSet = data.selectedTracks.First();
      data.VehicleMode = singleTrackToSet.mode;
      LoadScreen.Load(singleTrackToSet.name);
      audio.PlayOneShot(navigateForward);
      Destroy(gameObject);
      return;
    }

    // A menu with the Wallpaper flag tweens the background to 1 and the wallpaper to 0; any other
    // menu does the reverse, over half a second.
    var delta = 0f;
    if ((menuType & Menus.Wallpaper) > 0)
      delta = 1f;
    TweenAlpha.Begin(mainMenuBackground.gameObject, .5f, delta);
    TweenAlpha.Begin(wallpaper.gameObject, .5f, 1f - delta);

    // Relies on the enum's numeric order: every value from AdventureStageSelect up to but not
    // including Game shows the track preview.
    var isTrackPreview = menuType >= Menus.AdventureStageSelect && menuType < Menus.Game;
    var menuTrackDelta = isTrackPreview ? 1 : 0;
    TweenAlpha.Begin(trackPreview.gameObject, .5f, menuTrackDelta);
    if (isTrackPreview && data.selectedTracks.Count > 0)
      trackPreview.spriteName = "TP" + data.CurrentTrack.trackNumber;
    
    // An open panel of the requested type is reused rather than rebuilt.
    var menuInstance = this.FindMany<MenuPanel>().FirstOrDefault(m => m.MenuType == menuType);
    if (currentMenuInstance && currentMenuInstance != menuInstance)
    {
      // History has not been pushed yet for this switch. A forward move therefore gives 0, which
      // Hide turns into -1 so the panel slides left. A Back that popped one entry gives +1, so the
      // panel slides right.
      currentMenuInstance.Hide(lastMenuCount - MenuHistory.Count);
      UICamera.selectedObject = null;
    }

    MenuPanel prefab;
    try {
      // Types match by flag overlap, so the requested type must intersect exactly one prefab's
      // type; zero or several matches raise the exception below. The lookup runs even when a panel
      // is reused.
      prefab = menus.Single(m => (m.MenuType & menuType) > 0);
    }catch
    {
      throw new InvalidOperationException("Exactly one Menu with the type " + menuType + " must be referenced in the menus collection.");
    }

    if (menuInstance == null)
    {
      // Forward (0, forced to 1) places the new panel 2000 units right, and a one-step back places
      // it 2000 left. It therefore enters from the side opposite to where the old panel leaves.
      // The first panel, with nothing before it, keeps its instantiated position.
      var backOffset = MenuHistory.Count - lastMenuCount;
      if(backOffset == 0)
        backOffset = 1;
      menuInstance = prefab.InstantiateToParentLocal(anchor.transform);
      if (currentMenuInstance != null)
      {
        menuInstance.transform.localPosition = menuInstance.transform.localPosition.ScaleBy(0f)
            + Vector3.right * backOffset * 2000f;
      }
    }

    currentMenuInstance = menuInstance;
    // Skipped when the top already equals the current menu, as after Back, which leaves its target
    // on top; this keeps a return from adding a duplicate entry.
    if (!MenuHistory.Any() || MenuHistory.First() != data.Menu)
    {
      MenuHistory.Push(menuType);
    }
    currentMenuInstance.Init(this);
    // The count now includes any push, so a forward move gives +1.
    currentMenuInstance.Show(MenuHistory.Count - lastMenuCount);
    UpdateBackInfo();
    lastMenuCount = MenuHistory.Count;
    audio.PlayOneShot(navigateForward);
    // Captured here because Update reads it every frame to scroll the wallpaper.
    wallpaperMat = wallpaper.material;
  }

  #endregion

  public void HideBack() {
    backHidden = true;
    UpdateBackInfo();
  }

  public void ShowBack() {
    backHidden = false;
    UpdateBackInfo();
  }

  private void UpdateBackInfo()
  {
    // A value of -1 moves the back controls 500 units left out of view, and 0 keeps them at x 0.
    // They are hidden on the first menu (one or no history entries) or after HideBack.
    var showBackButton = MenuHistory.Count <= 1 || backHidden ? -1 : 0;
    backNav.MoveTo(backNav.transform.localPosition.ScaleBy(0f) 
                              + 500 * showBackButton * Vector3.right, 0.5f, 0f);
    backBar.MoveTo(backBar.transform.localPosition.ScaleBy(0f)
                              + 500 * showBackButton * Vector3.right, 0.5f, 0f);
    backTab.MoveTo(backBar.transform.localPosition.ScaleBy(0f)
                              + 500 * showBackButton * Vector3.right, 0.5f, 0f);
  }

  public void SetTitle(string titleName)
  {
    title.text = titleName;
  }

  private void OpenShop()
  {
    PersistentData.Sing.Menu = Menus.PurchaseItem;
  }

  private void NavBack()
  {
    Back();
  }

  public static void Back()
  {
    //Get rid of all next entries
    while (MenuHistory.Count > 1 && MenuHistory.First() == PersistentData.Sing.Menu)
      MenuHistory.Pop();
    //Set the previous menu as next entry
    PersistentData.Sing.Menu = MenuHistory.First();
    // Back is static, so it looks up a controller in the scene to play the sound; nothing plays
    // when none exists.
    var controller = (MenuController) FindObjectOfType(typeof(MenuController));
    if(controller) controller.audio.PlayOneShot(controller.navigateBackward);
  }

  private void Update()
  {
    // The offset grows with time along (-1, 1), scrolling the texture diagonally at
    // wallpaperScrollSpeed.
    wallpaperMat.mainTextureOffset = WallpaperAngleAffector * Time.time * wallpaperScrollSpeed;

    // A back press from any human player, Escape or Backspace goes to the current panel once, when
    // it begins.
    var backDown = Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)
        || Enumerable.Range(0, PersistentData.Sing.HumanPlayers.Count).Any(i => InputManager.MenuBackButton((uint)i));
    if (backDown && !backWasDownLastFrame && currentMenuInstance)
      currentMenuInstance.Back();
    backWasDownLastFrame = backDown;
  }

  private void OnDestroy()
  {
    // Skips unsubscribing when the singleton is already gone or destroyed.
    if (!PersistentData.Sing) return;
    PersistentData.Sing.MenuChanged -= SwitchMenu;
    PersistentData.Sing.Saved -= OnSave;
  }

}
