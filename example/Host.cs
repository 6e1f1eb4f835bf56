// The host: it plays the Unity engine's part for the game's scripts. It loads MainMenu, builds each
// scene's objects as the scene loads, runs the frames and passes on the player's commands, one a
// line: "Type.method [argument]" taps a button, "wait seconds", "key escape", "move name x y z",
// "show".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host {

	/// <summary>The seconds that one frame lasts.</summary>
	public const float frameTime = 1 / 30f;

	static bool quit, loaded;

	static Host() {
		SceneManager.sceneLoaded += (scene, mode) => {
			Console.WriteLine("Scene: " + scene.name);
			Scenes.Build(scene.name);
			loaded = true;
		};
		Application.quitting += () => quit = true;
	}

	public static void Main() {
		Launch();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			// A line that can't be carried out is logged, and the next one is read.
			try {
				Run(line);
			}
			catch (Exception e) {
				Debug.LogError(line + ": " + e.Message);
			}
		}
		if (!quit) {
			Application.Quit();
		}
	}

	/// <summary>Starts the game as a launch does: a new engine, then MainMenu and its first frame.</summary>
	public static void Launch() {
		Engine.Reset();
		quit = false;
		SceneManager.LoadScene("MainMenu");
		Engine.Frame(frameTime);
		Engine.Frame(frameTime);
	}

	/// <summary>Carries out one command.</summary>
	public static void Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(words[1], true));
				break;
			case "move":
				var coordinates = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				GameObject.Find(words[1]).transform.position = new Vector3(coordinates[0], coordinates[1], coordinates[2]);
				break;
			case "show":
				Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
				foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) {
					Show(root, 1);
				}
				return;
			default:
				Tap(words);
				break;
		}
		loaded = false;
		Engine.Frame(frameTime);
		// A scene loaded at the end of that frame starts in the next one.
		if (loaded) {
			Engine.Frame(frameTime);
		}
	}

	public static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !quit; i--) {
			Engine.Frame(frameTime);
		}
	}

	// A tap on a button wired to a public method of the scene's object of that type.
	static void Tap(string[] words) {
		var name = words[0].Split('.');
		var type = typeof(GamePlayManager).Assembly.GetType(name[0]);
		var method = type?.GetMethod(name.Length > 1 ? name[1] : "");
		var target = type == null ? null : Object.FindObjectOfType(type);
		if (method == null || target == null) {
			Console.WriteLine("No button for " + words[0]);
			return;
		}
		var parameters = method.GetParameters();
		var args = parameters.Select(p => p.ParameterType == typeof(GameObject) ? GameObject.Find(words[1]) : Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture));
		try {
			method.Invoke(target, args.ToArray());
		}
		catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
		}
	}

	static void Show(GameObject go, int depth) {
		if (!go.activeSelf) {
			return;
		}
		var text = go.GetComponent<Text>();
		var slider = go.GetComponent<Slider>();
		Console.WriteLine(new string(' ', depth * 2) + go.name + (text != null ? ": " + text.text : "") + (slider != null ? ": " + slider.value : ""));
		for (int i = 0; i < go.transform.childCount; i++) {
			Show(go.transform.GetChild(i).gameObject, depth + 1);
		}
	}
}
