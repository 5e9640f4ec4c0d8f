// Stand-in for the Unity engine's services and plain types that src/ calls (Application, PlayerPrefs,
// Input, Time, Screen, Debug, Handheld, Random, Color, Sprite, AudioClip, AudioSource, Collider2D,
// Animator): not Unity. Sprites and clips are named blank placeholders; sounds, movies, pages and logs
// are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Chosen by the start.</summary>
		public static string persistentDataPath { get; set; } = "";

		// Each load takes effect at the end of the frame.
		public static void LoadLevel(int index) => EngineHost.RequestLevel(index);
		public static void LoadLevel(string name) => EngineHost.RequestLevel(name);

		public static void LoadLevelAsync(int index) => EngineHost.RequestLevel(index);

		public static void OpenURL(string url) => EngineHost.Print("page " + url);
	}

	/// <summary>Strings kept in a file in persistentDataPath, so that they outlive the program.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string Path => System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, string> Values()
		{
			if (loadedFrom != Path)
			{
				loadedFrom = Path;
				values = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
			}
			return values;
		}

		public static string GetString(string key) => Values().TryGetValue(key, out var value) ? value : "";

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path, JsonSerializer.Serialize(values));
		}
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static int touchCount => touches.Length;

		/// <summary>Throws with no such touch, as the engine does.</summary>
		public static Touch GetTouch(int index) => touches[index];

		/// <summary>Set by the start.</summary>
		public static void SetTouches(params Touch[] current) => touches = current;
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print(message?.ToString());
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => EngineHost.Print("movie " + path);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black => new Color { a = 1 };
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
			EngineHost.Print("sound " + clip?.name + " volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public class Collider2D : Behaviour
	{
	}

	public class Animator : Behaviour
	{
	}
}
