// Stand-in for Unity: time, random numbers, input, the application, PlayerPrefs and audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Time follows the frame count at a fixed 1/60 s per frame, unlike Unity, which takes both
		/// values from the real clock.
		/// </summary>
		public static float time => frameCount / 60f;
		public static float deltaTime => 1 / 60f;
	}

	public static class Random
	{
		static System.Random itsRandom = new System.Random();

		public static void InitState (int theSeed) => itsRandom = new System.Random(theSeed);
		/// <summary>
		/// The value here is always below 1, so the float Range never returns theMax, unlike Unity,
		/// where both include the maximum.
		/// </summary>
		public static float value => (float)itsRandom.NextDouble();
		public static float Range (float theMin, float theMax) => theMin + value * (theMax - theMin);
		public static int Range (int theMin, int theMax) => theMax <= theMin ? theMin : itsRandom.Next(theMin, theMax);
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly bool[] isHeld = new bool[3], isDown = new bool[3], isUp = new bool[3];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton (int theButton) => isHeld[theButton];
		public static bool GetMouseButtonDown (int theButton) => isDown[theButton];
		public static bool GetMouseButtonUp (int theButton) => isUp[theButton];
		public static bool GetKey (KeyCode theKey) => keys.Contains(theKey);

		internal static void SetMouseButton (int theButton, bool theValue)
		{
			isDown[theButton] = theValue && !isHeld[theButton];
			isUp[theButton] = !theValue && isHeld[theButton];
			isHeld[theButton] = theValue;
		}

		internal static void EndFrame ()
		{
			Array.Clear(isDown);
			Array.Clear(isUp);
			// Keys are cleared every frame, so GetKey is true for one frame only, unlike Unity,
			// where it stays true while the key is held.
			keys.Clear();
		}

		internal static void Clear ()
		{
			EndFrame();
			Array.Clear(isHeld);
		}
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static void Quit () => Player.isQuit = true;
	}

	// Kept in a text file, one "key=value" line each; filePath points it elsewhere.
	public static class PlayerPrefs
	{
		public static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");

		static Dictionary<string, string> Read () => File.Exists(filePath)
			? File.ReadAllLines(filePath).Select(theLine => theLine.Split('=', 2)).ToDictionary(theParts => theParts[0], theParts => theParts[1])
			: new Dictionary<string, string>();

		static void Write (string theKey, string theValue)
		{
			Dictionary<string, string> thePrefs = Read();
			thePrefs[theKey] = theValue;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
			File.WriteAllLines(filePath, thePrefs.Select(thePair => thePair.Key + "=" + thePair.Value));
		}

		public static int GetInt (string theKey, int theDefault) => Read().TryGetValue(theKey, out string theValue) ? int.Parse(theValue) : theDefault;
		public static void SetInt (string theKey, int theValue) => Write(theKey, theValue.ToString());
		public static string GetString (string theKey, string theDefault) => Read().TryGetValue(theKey, out string theValue) ? theValue : theDefault;
		public static void SetString (string theKey, string theValue) => Write(theKey, theValue);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	// No device: what it plays is printed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play () => Console.WriteLine("audio: play " + clip?.name + (loop ? " (loop)" : ""));
		public void Stop () => Console.WriteLine("audio: stop " + clip?.name);
		public void PlayOneShot (AudioClip theClip, float theVolume) => Console.WriteLine("audio: one shot " + theClip?.name + " " + theVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
}
