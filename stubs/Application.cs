// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement): the
// application, scene loading, PlayerPrefs saved to a file, the log, keyboard input and the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Application {

		/// <summary>Raised by Quit, after every script's OnApplicationQuit; the host ends then.</summary>
		public static event Action quitting;

		public static void LoadLevel(string name) {
			SceneManagement.SceneManager.LoadScene(name);
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() {
			foreach (var b in Engine.Live().OfType<MonoBehaviour>()) {
				Engine.Send(b, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
			quitting?.Invoke();
		}
	}

	public class AsyncOperation {
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		internal string scene;
	}

	/// <summary>Whole numbers by key. Save writes them to a file that the next launch reads.</summary>
	public static class PlayerPrefs {

		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> ints;

		/// <summary>The file's path; setting it reads the file again, as a new launch does.</summary>
		public static string path {
			get { return file; }
			set {
				file = value;
				ints = null;
			}
		}

		static Dictionary<string, int> Ints {
			get {
				return ints ??= File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Ints.TryGetValue(key, out var v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Ints[key] = value;
		}

		public static bool HasKey(string key) {
			return Ints.ContainsKey(key);
		}

		public static void Save() {
			File.WriteAllLines(file, Ints.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {

		public static bool GetKeyUp(KeyCode key) {
			return Engine.keysUp.Contains(key);
		}

		public static bool GetKeyUp(string name) {
			return Enum.TryParse(name, true, out KeyCode key) && GetKeyUp(key);
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	public static class Screen {
		public static ScreenOrientation orientation;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {

		public string name { get; internal set; }

		public GameObject[] GetRootGameObjects() {
			return Engine.objects.Where(g => g.transform.parent == null && !g.prefab).ToArray();
		}
	}

	public enum LoadSceneMode { Single }

	/// <summary>
	/// Loads a scene at the end of the frame: the objects not kept are destroyed, then sceneLoaded
	/// lets the host build the new scene's objects.
	/// </summary>
	public static class SceneManager {

		static Scene active;
		static string pending;
		static List<AsyncOperation> loads = new List<AsyncOperation>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() {
			return active;
		}

		public static void LoadScene(string sceneName) {
			pending = sceneName;
		}

		/// <summary>Progress rises over frames to 0.9 and waits there until allowSceneActivation.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			var load = new AsyncOperation { scene = sceneName };
			loads.Add(load);
			return load;
		}

		internal static void Reset() {
			active = new Scene();
			pending = null;
			loads.Clear();
		}

		internal static void Step() {
			foreach (var load in loads.ToList()) {
				if (load.progress < 0.9f) {
					load.progress = Math.Min(load.progress + 0.3f, 0.9f);
				}
				else if (load.allowSceneActivation) {
					loads.Remove(load);
					load.progress = 1;
					load.isDone = true;
					LoadScene(load.scene);
				}
			}
		}

		internal static void LoadPending() {
			if (pending == null) {
				return;
			}
			active = new Scene { name = pending };
			pending = null;
			foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) {
				Engine.Kill(go);
			}
			Engine.building++;
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
			Engine.building--;
			foreach (var go in Engine.objects.Where(g => g.transform.parent == null).ToList()) {
				Engine.Refresh(go);
			}
			Engine.DestroyDue();
		}
	}
}
