// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform), written from the calls the game's code makes. No
// rendering, sound or physics: objects, components, messages, coroutines and their lifetimes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    internal bool destroyed;
    string objectName = string.Empty;

    public virtual string name { get { return objectName; } set { objectName = value; } }

    // As in Unity, a destroyed object is false and equals null.
    public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
    public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static void Destroy(Object o) {
      if (o) Engine.toDestroy.Add(o);
    }

    public static void DestroyImmediate(Object o) {
      if (!o) return;
      var go = o as GameObject;
      if (go == null) {
        var c = (Component)o;
        c.gameObject.components.Remove(c);
        c.Kill();
        return;
      }
      foreach (var child in GameObject.all.Where(g => g.transform.parent == go.transform).ToList())
        DestroyImmediate(child);
      GameObject.all.Remove(go);
      go.components.ToList().ForEach(c => c.Kill());
      go.destroyed = true;
    }

    public static Object FindObjectOfType(Type type) {
      return FindObjectsOfType(type).FirstOrDefault();
    }

    // Live components on objects active in the hierarchy only, in creation order.
    public static Object[] FindObjectsOfType(Type type) {
      return GameObject.all.ToList().Where(g => g.activeInHierarchy)
        .SelectMany(g => g.components.Where(type.IsInstanceOfType)).Cast<Object>().ToArray();
    }

    // Clones the whole tree; references inside the clone point at the clone's own parts.
    public static Object Instantiate(Object original) {
      var root = original as GameObject ?? ((Component)original).gameObject;
      var map = new Dictionary<Object, Object>();
      Clone(root, null, map);
      foreach (var c in map.Values.OfType<Component>())
        for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
          foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (f.DeclaringType.Namespace != "UnityEngine") f.SetValue(c, Remap(f.GetValue(c), map));
      foreach (var c in map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList()) c.Wake();
      return map[original];
    }

    static void Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
      // The copy keeps the source's name, whereas Unity's Instantiate names the cloned root after
      // the original with "(Clone)" added, so a root found by name here still matches its prefab's
      // name.
      var copy = new GameObject(source.name);
      map[source] = copy;
      map[source.transform] = copy.transform;
      copy.activeSelf = source.activeSelf;
      copy.transform.parent = parent;
      copy.transform.localPosition = source.transform.localPosition;
      copy.transform.localScale = source.transform.localScale;
      copy.transform.localEulerAngles = source.transform.localEulerAngles;
      foreach (var c in source.components.Where(c => !(c is Transform))) {
        var cc = c.Copy();
        cc.gameObject = copy;
        copy.components.Add(cc);
        map[c] = cc;
      }
      foreach (var child in GameObject.all.Where(g => g.transform.parent == source.transform).ToList())
        Clone(child, copy.transform, map);
    }

    static object Remap(object value, Dictionary<Object, Object> map) {
      var o = value as Object;
      if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
      var list = value as IList;
      if (list == null) return value;
      var copy = list is Array ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(list.GetType());
      for (var i = 0; i < list.Count; i++) {
        if (list is Array) copy[i] = Remap(list[i], map);
        else copy.Add(Remap(list[i], map));
      }
      return copy;
    }

    public static void DontDestroyOnLoad(Object o) {
      var go = o as GameObject ?? ((Component)o).gameObject;
      go.keep = true;
    }
  }

  public sealed class GameObject : Object {
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    internal bool keep;
    public bool activeSelf = true;
    public readonly Transform transform;

    public GameObject(string name) {
      this.name = name;
      transform = new Transform();
      transform.gameObject = this;
      components.Add(transform);
      all.Add(this);
    }

    public GameObject gameObject { get { return this; } }
    public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

    /// <summary>
    /// Only the flag is set: unlike Unity, activating an object here never runs Awake on behaviours
    /// that missed it while inactive, and OnEnable and OnDisable are never called.
    /// </summary>
    public void SetActive(bool value) {
      activeSelf = value;
    }

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    Component AddComponent(Type type) {
      foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
        if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
      var c = (Component)Activator.CreateInstance(type);
      c.gameObject = this;
      components.Add(c);
      if (activeInHierarchy && c is MonoBehaviour) ((MonoBehaviour)c).Wake();
      return c;
    }

    public T GetComponent<T>() where T : Component {
      return GetComponents<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>() where T : Component {
      return components.OfType<T>().ToArray();
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
      return all.Where(g => (includeInactive || g.activeInHierarchy) && g.transform.IsUnder(transform))
        .SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    /// <summary>
    /// options is ignored: a message that no behaviour handles does nothing here, whereas Unity
    /// logs an error when RequireReceiver is given.
    /// </summary>
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
    }
  }

  public class Component : Object {
    public GameObject gameObject;

    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Transform transform { get { return gameObject.transform; } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      gameObject.SendMessage(methodName, value, options);
    }

    internal Component Copy() {
      // MemberwiseClone copies every field, private and unserialized ones included, whereas
      // Unity's Instantiate carries over only serialized fields and leaves the rest at their
      // initial values.
      var c = (Component)MemberwiseClone();
      var b = c as MonoBehaviour;
      if (b != null) b.awoken = b.started = false;
      return c;
    }

    internal virtual void Kill() { destroyed = true; }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    // Awake, Start, Update and OnDestroy are found by name whatever their access, as Unity does.
    internal object Call(string methodName, object value = null) {
      for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
        var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .FirstOrDefault(x => x.Name == methodName);
        if (m == null) continue;
        try {
          return m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
        } catch (TargetInvocationException e) {
          System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
      }
      return null;
    }

    internal void Wake() {
      if (awoken) return;
      awoken = true;
      Engine.Run(() => Call("Awake"));
    }

    public void StartCoroutine(IEnumerator routine) {
      Engine.Begin(new Engine.Routine { owner = this, name = string.Empty, body = routine });
    }

    public void StartCoroutine(string methodName) {
      Engine.Begin(new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)Call(methodName) });
    }

    public void StopCoroutine(string methodName) {
      Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    internal override void Kill() {
      if (destroyed) return;
      base.Kill();
      Engine.routines.RemoveAll(r => r.owner == this);
      if (awoken) Engine.Run(() => Call("OnDestroy"));
    }
  }

  public sealed class Transform : Component {
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Vector3 localEulerAngles;

    internal bool IsUnder(Transform other) {
      for (var t = this; t; t = t.parent) if (t == other) return true;
      return false;
    }
  }
}
