// Stand-in for the NGUI user-interface library: the widgets, tweens, buttons and camera that the
// game's code uses, written from its calls. Nothing is drawn; widgets keep their text, sprite
// names and colour, and buttons pass on the messages NGUI would send.
using UnityEngine;

public class UIWidget : MonoBehaviour {
  public Color color = new Color(1f, 1f, 1f, 1f);

  public float alpha { get { return color.a; } set { color.a = value; } }
}

public sealed class UILabel : UIWidget {
  public string text = string.Empty;
}

public sealed class UISprite : UIWidget {
  public string spriteName = string.Empty;

  // Sizing to the atlas's pixels is rendering, which this stand-in doesn't do.
  public void MakePixelPerfect() {
  }
}

public sealed class UITexture : UIWidget {
  public Material material = new Material();
}

/// <summary>Fades the widget on its object from its alpha to another over a duration.</summary>
public sealed class TweenAlpha : MonoBehaviour {
  float from, to, duration, elapsed;

  public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
    var tween = go.GetComponent<TweenAlpha>();
    if (!tween) tween = go.AddComponent<TweenAlpha>();
    tween.from = go.GetComponent<UIWidget>().alpha;
    tween.to = alpha;
    tween.duration = duration;
    tween.elapsed = 0f;
    tween.enabled = true;
    if (duration <= 0f) tween.Update();
    return tween;
  }

  void Update() {
    elapsed += Time.deltaTime;
    var t = duration <= 0f ? 1f : System.Math.Min(1f, elapsed / duration);
    GetComponent<UIWidget>().alpha = from + (to - from) * t;
    if (t >= 1f) enabled = false;
  }
}

public sealed class UIButtonColor : MonoBehaviour {
  public Color defaultColor = new Color(1f, 1f, 1f, 1f);
}

public sealed class UIButtonSound : MonoBehaviour {
  public float volume = 1f;
}

public sealed class UIAnchor : MonoBehaviour {
}

/// <summary>Moves the selection to a neighbour on an arrow key.</summary>
public sealed class UIButtonKeys : MonoBehaviour {
  public UIButtonKeys selectOnUp;
  public UIButtonKeys selectOnDown;
  public UIButtonKeys selectOnLeft;
  public UIButtonKeys selectOnRight;

  void OnKey(KeyCode key) {
    if (!enabled) return;
    var next = key == KeyCode.UpArrow ? selectOnUp : key == KeyCode.DownArrow ? selectOnDown
      : key == KeyCode.LeftArrow ? selectOnLeft : key == KeyCode.RightArrow ? selectOnRight : null;
    if (next) UICamera.selectedObject = next.gameObject;
  }
}

/// <summary>On a click, sends functionName to target (itself when none) with its own object.</summary>
public sealed class UIButtonMessage : MonoBehaviour {
  public GameObject target;
  public string functionName;

  void OnClick() {
    (target ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
  }
}

/// <summary>Keeps the selected object and passes arrow keys and Return on to it.</summary>
public sealed class UICamera : MonoBehaviour {
  static GameObject selected;

  public static GameObject selectedObject {
    get { return selected; }
    set {
      if (selected == value) return;
      var old = selected;
      selected = value;
      if (old) old.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
      if (value) value.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
    }
  }

  void Update() {
    foreach (var key in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow })
      if (Input.GetKeyDown(key) && selected) selected.SendMessage("OnKey", key, SendMessageOptions.DontRequireReceiver);
    if (Input.GetKeyDown(KeyCode.Return) && selected) selected.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
  }
}
