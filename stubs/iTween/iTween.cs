// Stand-in for the iTween tween library: move and rotate tweens on a GameObject's local transform,
// run over time by an iTween component, as the game's code calls them.
using UnityEngine;

public enum EaseType {
  linear
}

public sealed class iTween : MonoBehaviour {
  bool rotate;
  Vector3 from, to;
  float time, delay, elapsed;

  public static void Stop(GameObject target) {
    foreach (var tween in target.GetComponents<iTween>()) tween.enabled = false;
  }

  internal static void Begin(GameObject target, bool rotate, Vector3 from, Vector3 to, float time, float delay) {
    var tween = target.AddComponent<iTween>();
    tween.rotate = rotate;
    tween.from = from;
    tween.to = to;
    tween.time = time;
    tween.delay = delay;
  }

  void Update() {
    elapsed += Time.deltaTime;
    if (elapsed < delay) return;
    var t = time <= 0f ? 1f : System.Math.Min(1f, (elapsed - delay) / time);
    var value = from + (to - from) * t;
    if (rotate) transform.localEulerAngles = value;
    else transform.localPosition = value;
    if (t >= 1f) Destroy(this);
  }
}

public static class iTweenExtensions {
  public static void MoveTo(this GameObject target, Vector3 position, float time, float delay) {
    iTween.Begin(target, false, target.transform.localPosition, position, time, delay);
  }

  /// <summary>Puts the object at position at once and tweens it back to where it was.</summary>
  public static void MoveFrom(this GameObject target, Vector3 position, float time, float delay) {
    var end = target.transform.localPosition;
    target.transform.localPosition = position;
    iTween.Begin(target, false, position, end, time, delay);
  }

  /// <summary>Turns the object by amount, in whole turns, over time.</summary>
  public static void RotateBy(this GameObject target, Vector3 amount, float time, float delay, EaseType easeType) {
    var start = target.transform.localEulerAngles;
    iTween.Begin(target, true, start, start + amount * 360f, time, delay);
  }
}
