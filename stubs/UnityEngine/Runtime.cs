// Stand-in for Unity (UnityEngine): time, keys, random numbers, saved settings, levels, resources and sound.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Time {
		/// <summary>
		/// The fixed step of every frame, in seconds.
		/// </summary>
		public static float deltaTime = 1 / 30f;
	}

	public class Input {
		/// <summary>
		/// The keys held in the current frame, by Unity's key names; the host sets them.
		/// </summary>
		public static string[] held = new string[0];

		public static bool GetKey(string name) {
			return Array.IndexOf(held, name) >= 0;
		}
	}

	public class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// From min up to but not including max, as Unity's integer Range.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Max(min, Math.Min(max, value));
		}
	}

	/// <summary>
	/// Kept in memory for as long as the program runs.
	/// </summary>
	public class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public class Application {
		public static string loadedLevelName;

		/// <summary>
		/// Ends every object of the current scene and records the level's name; the host builds its scene.
		/// </summary>
		public static void LoadLevel(string name) {
			foreach(GameObject go in Host.objects.ToArray())
				Object.Destroy(go);
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Reads the Resources/ folder beside the program: NAME.txt gives a TextAsset, NAME.png a
	/// Texture2D of the picture's size (no pixels are read).
	/// </summary>
	public class Resources {
		static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type) {
			string file = Path.Combine(folder, path + "");
			if(type != typeof(Texture2D) && File.Exists(file + ".txt")) {
				TextAsset text = new TextAsset();
				text.name = path;
				text.text = File.ReadAllText(file + ".txt");
				return text;
			}
			if(type != typeof(TextAsset) && File.Exists(file + ".png")) {
				byte[] png = File.ReadAllBytes(file + ".png");
				// The PNG header's IHDR chunk holds width and height, big-endian, from byte 16.
				Texture2D texture = new Texture2D(bigEndian(png, 16), bigEndian(png, 20));
				texture.name = path;
				return texture;
			}
			return null;
		}

		static int bigEndian(byte[] b, int at) {
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioSource : Component {
		/// <summary>
		/// How often Play was called.
		/// </summary>
		public int plays;

		public void Play() {
			plays++;
		}
	}
}
