// Stand-in for the Unity engine's player loop and its static services (Time, Input, Application),
// with the host's side kept small: step a frame, press a key or a named button for the next frame,
// and a hook that builds a level when one is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public static class Engine {
    internal sealed class Routine {
      public MonoBehaviour owner;
      public string name;
      public IEnumerator body;
      public float resumeAt;
    }

    internal static readonly List<Routine> routines = new List<Routine>();
    internal static readonly List<Object> toDestroy = new List<Object>();
    internal static string levelToLoad;

    /// <summary>Builds the objects of the named level, as the scene Unity would load.</summary>
    public static Action<string> LevelBuilder;

    public static void PressKey(KeyCode key) {
      Input.nextKeys.Add(key);
    }

    public static void PressButton(string button) {
      Input.nextButtons.Add(button);
    }

    /// <summary>One frame: input, time, Start, Update, coroutines, then end-of-frame destroys and level loads.</summary>
    public static void Step(float seconds) {
      Input.keys = Input.nextKeys;
      Input.buttons = Input.nextButtons;
      Input.nextKeys = new HashSet<KeyCode>();
      Input.nextButtons = new HashSet<string>();
      Time.deltaTime = seconds * Time.timeScale;
      Time.time += Time.deltaTime;
      var behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => b.enabled).ToList();
      foreach (var b in behaviours.Where(b => !b.started)) {
        b.started = true;
        Run(() => b.Call("Start"));
      }
      foreach (var b in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
        Run(() => b.Call("Update"));
      foreach (var r in routines.ToList().Where(r => routines.Contains(r) && r.resumeAt <= Time.time))
        Run(() => Advance(r));
      foreach (var o in toDestroy.ToList()) Object.DestroyImmediate(o);
      toDestroy.Clear();
      if (levelToLoad == null) return;
      var level = levelToLoad;
      levelToLoad = null;
      foreach (var g in GameObject.all.Where(g => !g.transform.parent && !g.keep).ToList()) Object.DestroyImmediate(g);
      Application.loadedLevelName = level;
      LevelBuilder(level);
    }

    /// <summary>Destroys every object, kept ones too, and resets time: a fresh start of the program.</summary>
    public static void Reset() {
      foreach (var g in GameObject.all.Where(g => !g.transform.parent).ToList()) Object.DestroyImmediate(g);
      toDestroy.Clear();
      levelToLoad = null;
      Time.time = 0f;
      Time.timeScale = 1f;
    }

    // As in Unity, an exception in a script is logged and the frame goes on.
    internal static void Run(Action action) {
      try {
        action();
      } catch (Exception e) {
        Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
      }
    }

    internal static void Begin(Routine r) {
      routines.Add(r);
      Advance(r);
    }

    static void Advance(Routine r) {
      if (!r.body.MoveNext()) {
        routines.Remove(r);
        return;
      }
      var wait = r.body.Current as WaitForSeconds;
      r.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
    }
  }

  public sealed class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  public static class Time {
    public static float time;
    public static float deltaTime;
    public static float timeScale = 1f;
  }

  public static class Input {
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
    internal static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>();

    public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
  }

  public static class Application {
    public static string loadedLevelName = string.Empty;
    public static string persistentDataPath = ".";

    /// <summary>At the end of the frame, as Unity, destroys all but DontDestroyOnLoad objects and builds the level.</summary>
    public static void LoadLevel(string name) {
      Engine.levelToLoad = name;
    }
  }
}
