/*
 * Provides helpers over Unity objects: scene-wide lookups by type, cloning under a parent with the
 * local transform kept, local position setters and a delayed call run by a coroutine. ForEach
 * works on a copy of the sequence. EnumUtil only forwards to Enum.GetValues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Extensions {
	/// <summary>
	/// The obj argument is ignored and the search covers the whole scene; it gives null when
	/// nothing matches.
	/// </summary>
	public static T Find<T>(this UnityEngine.Object obj) where T : UnityEngine.Object {
		return (T) UnityEngine.Object.FindObjectOfType(typeof(T));
	}
	
	public static IEnumerable<T> FindMany<T>(this UnityEngine.Object obj) where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}
	
	/// <summary>Clones prefab under parent, keeping the prefab's local position, rotation and scale.</summary>
	public static T InstantiateToParentLocal<T>(this T prefab, Transform parent) where T : UnityEngine.Object {
		var instance = (T) UnityEngine.Object.Instantiate(prefab);
		var from = TransformOf(prefab);
		var to = TransformOf(instance);
		// The parent is set first, then the prefab's local values are copied. The clone therefore
		// keeps the prefab's local position, rotation and scale rather than having its world
		// values converted.
		to.parent = parent;
		to.localPosition = from.localPosition;
		to.localEulerAngles = from.localEulerAngles;
		to.localScale = from.localScale;
		return instance;
	}
	
	static Transform TransformOf(UnityEngine.Object obj) {
		var go = obj as GameObject;
		// This works for a GameObject or a Component; any other object throws on the cast.
		return go != null ? go.transform : ((Component) obj).transform;
	}
	
	public static Vector3 ScaleBy(this Vector3 v, float factor) {
		return v * factor;
	}
	
	public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) {
		// ToList copies the items first, so the action may add to or remove from the source
		// collection while the loop runs.
		foreach(var item in items.ToList()) {
			action(item);
		}
	}
	
	public static void SetX(this Transform t, float x) {
		t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
	}
	
	public static void SetY(this Transform t, float y) {
		t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
	}
	
	/// <summary>Calls action after the given seconds of game time.</summary>
	public static void Invoke(this MonoBehaviour behaviour, Action action, float seconds) {
		behaviour.StartCoroutine(InvokeAfter(action, seconds));
	}
	
	static IEnumerator InvokeAfter(Action action, float seconds) {
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 after Pause, the action
		// waits until time runs again.
		yield return new WaitForSeconds(seconds);
		action();
	}
}

public static class EnumUtil {
	public static Array GetValues(Type enumType) {
		return Enum.GetValues(enumType);
	}
}
