// Stand-in for the Unity engine (UnityEngine): vectors, time, random, log, prefs, input, camera,
// animation, sound, renderers and level loading, as plain in-memory types. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, where Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Only an exact zero length gives zero here; Unity also returns zero for lengths below
		/// about 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float SqrMagnitude(Vector3 a) => a.x * a.x + a.y * a.y + a.z * a.z;
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 seconds every frame, unlike Unity, where deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Debug
	{
		/// <summary>What was logged, for the host to show.</summary>
		public static List<string> messages = new List<string>();
		public static void Log(object message) { messages.Add(message + ""); Console.WriteLine(message); }
		public static void LogError(object message) { messages.Add("Error: " + message); Console.WriteLine("Error: " + message); }
	}

	/// <summary>Held in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	/// <summary>The host sets the touches, the mouse and the keys pressed this frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool mouseWas;
		static GameObject mouseTarget;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static void PressKey(KeyCode key) => keys.Add(key);

		internal static void Clear() { touches = new Touch[0]; mouseHeld = mouseWas = false; mouseTarget = null; keys.Clear(); }
		internal static void EndFrame() => keys.Clear();

		// A press over a collider sends OnMouseDown to it; the release sends OnMouseUp to the same one.
		internal static void MouseEvents()
		{
			if (mouseHeld && !mouseWas && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out RaycastHit hit))
			{
				mouseTarget = hit.collider.gameObject;
				Engine.Send(mouseTarget, "OnMouseDown", null, false);
			}
			if (!mouseHeld && mouseWas && mouseTarget)
			{
				Engine.Send(mouseTarget, "OnMouseUp", null, false);
				mouseTarget = null;
			}
			mouseWas = mouseHeld;
		}
	}

	/// <summary>Orthographic only; the screen is pixelWidth by pixelHeight.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, pixelWidth = 800, pixelHeight = 480;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float s = orthographicSize * 2 / pixelHeight;
			return transform.position + new Vector3((p.x - pixelWidth / 2) * s, (p.y - pixelHeight / 2) * s, p.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state = "";
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };
		internal override Component Copy()
		{
			var a = (Animator)base.Copy();
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string name) => this.name == name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets the flag: isPlaying stays true until Stop, whereas Unity clears it when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// The one-shot object is never removed here; Unity destroys it once the clip has
			// played.
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			var a = g.AddComponent<AudioSource>();
			a.clip = clip;
			a.Play();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public int fontSize;
	}

	public class ParticleSystem : Component
	{
		public float gravityModifier;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>The level that the host registered for this index is built at the end of the frame once activation is allowed.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation { level = index };
			Engine.loads.Add(op);
			return op;
		}
		/// <summary>
		/// Only sets a flag for the host to read; Unity ends the player.
		/// </summary>
		public static void Quit() => Engine.hasQuit = true;
	}
}

namespace UnityEngine.UI
{
	// GlobalVariables.cs names this namespace; nothing in it is used.
	public static class Namespace { }
}
