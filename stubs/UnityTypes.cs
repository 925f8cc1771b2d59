// Stand-in for Unity's value types, services, components and UI (UnityEngine, UnityEngine.UI): the
// members that src/ and the start call. Quaternion arithmetic is System.Numerics'; PlayerPrefs are
// kept in the text file that PlayerPrefs.file names; sounds, URLs and logs are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion Q => new N.Quaternion (x, y, z, w);
		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);

		/// <summary>Unity's order: z, then x, then y, which is yaw-pitch-roll.</summary>
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.Q * b.Q);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), q.Q);
			return new Vector3 (r.X, r.Y, r.Z);
		}
		internal Quaternion Inverse () => new Quaternion (N.Quaternion.Inverse (Q));

		public Vector3 eulerAngles => new Vector3 (
			Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
			Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
		static float Degrees (float radians) => (radians / Mathf.Deg2Rad % 360 + 360) % 360;
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Math.Clamp (t, 0, 1);
		}
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine ("Log: " + message);
	}

	public static class PlayerPrefs
	{
		public static string file = "playerprefs.txt";
		static Dictionary<string, int> prefs;
		public static Dictionary<string, int> All => prefs ??= File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();
		public static int GetInt (string key, int fallback = 0) => All.TryGetValue (key, out var v) ? v : fallback;
		public static bool HasKey (string key) => All.ContainsKey (key);
		/// <summary>
		/// Each SetInt rewrites the whole file at once in this stub, whereas Unity keeps changes in
		/// memory until PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) { All[key] = value; Save (); }
		public static void DeleteAll () { All.Clear (); Save (); }
		static void Save () => File.WriteAllLines (file, All.Select (p => p.Key + "=" + p.Value));
	}

	public enum RuntimePlatform { WindowsEditor, Android }
	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static int targetFrameRate, loadedLevel;
		public static void LoadLevel (int level) => Engine.pending = level;
		public static AsyncOperation LoadLevelAsync (int level)
		{
			LoadLevel (level);
			return Engine.loading = new AsyncOperation ();
		}
		public static void Quit ()
		{
			Console.WriteLine ("Quit");
			Engine.quit = true;
		}
		public static void OpenURL (string url) => Console.WriteLine ("Open URL: " + url);
	}

	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) => keys.Contains (key);
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : MonoBehaviour
	{
		public void Play () => Console.WriteLine ("Sound: " + name);
	}

	public class Animation : MonoBehaviour
	{
		public string clip;
		public void Play (string name) => clip = name;
		/// <summary>
		/// A played clip counts as playing until another Play, since nothing here ends it; in Unity
		/// IsPlaying turns false when a non-looping clip finishes.
		/// </summary>
		public bool IsPlaying (string name) => clip == name;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	/// <summary>A sphere of radius around its object.</summary>
	public class Collider : Component
	{
		public float radius = 1;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class WWW
	{
		public static string EscapeURL (string s) => System.Net.WebUtility.UrlEncode (s);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1, 1);
	}

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		float v;
		public float value { get => v; set => v = Math.Clamp (value, 0, 1); }
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Button : MonoBehaviour { }
}
