// The host-facing side of the Unity engine stand-in: settings, input, scene builders and the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStub
{
	public static class Engine
	{
		/// <summary>File PlayerPrefs are read from at Reset and written to on Save and Quit; null keeps them in memory.</summary>
		public static string PlayerPrefsPath;
		/// <summary>Seed Random gets at Reset.</summary>
		public static int RandomSeed;
		/// <summary>What Application.platform returns.</summary>
		public static RuntimePlatform Platform = RuntimePlatform.IPhonePlayer;
		/// <summary>When set, Debug output is appended to this file instead of standard error.</summary>
		public static string LogPath;
		public static int ScreenWidth = 960, ScreenHeight = 640;

		/// <summary>What Input returns; the host sets them between frames.</summary>
		public static Vector3 Acceleration;
		public static int TouchCount;
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static readonly HashSet<int> MouseButtons = new HashSet<int>();

		/// <summary>Clears all objects, time, input and queued messages; reloads PlayerPrefs and reseeds Random.</summary>
		public static void Reset()
		{
			Loop.Clear();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Acceleration = Vector3.zero; TouchCount = 0;
			Keys.Clear(); MouseButtons.Clear();
			PlayerPrefs.Load();
			UnityEngine.Random.seed = RandomSeed;
			NativeBridge.Register();
		}

		/// <summary>Application.LoadLevel and LoadLevelAdditiveAsync run the builder registered under the level's name.</summary>
		public static void RegisterScene(string name, Action build)
		{
			Loop.scenes[name] = build;
		}

		/// <summary>Runs code that creates objects the way a scene holds them: scripts get Awake and OnEnable
		/// only after it returns, so the inspector values it sets are there first. Scene builders run this way.</summary>
		public static void Build(Action build) { Loop.Build(build); }

		/// <summary>Makes a root object a prefab: it and its children neither run nor are found; Instantiate clones it.
		/// Make prefabs inside a scene builder (or Build) so their scripts never wake.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.template = true;
			Loop.SyncTree(root);
			return root;
		}

		/// <summary>Runs one frame of Time.deltaTime = 0.02 s times Time.timeScale.</summary>
		public static void Step() { Loop.Frame(); }

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / UnityEngine.Time.Frame); i > 0; i--) Loop.Frame();
		}

		/// <summary>What the native UnitySendMessage does: on the next frame, SendMessage to the active object of that name.</summary>
		public static void SendNativeMessage(string objectName, string method, string message)
		{
			lock (Loop.nativeMessages) Loop.nativeMessages.Add(new[] { objectName, method, message });
		}

		/// <summary>The next OnGUI pass's GUI.Button or Toggle showing that text acts as clicked.</summary>
		public static void ClickGui(string text) { GUI.Click(text); }

		/// <summary>The next OnGUI pass's GUI.TextField returns that text, as if typed into it.</summary>
		public static void TypeGui(string text) { GUI.Type(text); }

		/// <summary>OnApplicationQuit to every running script, then PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			Loop.Send("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
