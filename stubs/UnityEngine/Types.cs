// Stand-in for the Unity engine's value types, assets and attributes that the game's code uses:
// Vector2, Vector3, Color, Material, AudioSource (records what it is asked to play, plays nothing),
// AudioClip, KeyCode, SendMessageOptions and RequireComponent.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
    public static Vector3 operator *(float f, Vector3 v) { return v * f; }
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public sealed class Material : Object {
    public Vector2 mainTextureOffset;
  }

  public sealed class AudioClip : Object {
  }

  public sealed class AudioSource : Behaviour {
    public AudioClip lastPlayed;

    public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
  }

  public enum KeyCode {
    /// <summary>
    /// Members take the default values 0 to 8 here, unlike Unity's KeyCode, where keys carry their
    /// own codes (Return is 13, Escape 27), so casting a key to int gives other numbers.
    /// </summary>
    None, Return, KeypadEnter, Escape, Backspace, UpArrow, DownArrow, RightArrow, LeftArrow
  }

  public enum SendMessageOptions {
    RequireReceiver, DontRequireReceiver
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class RequireComponent : Attribute {
    public readonly Type type;

    public RequireComponent(Type type) { this.type = type; }
  }
}
