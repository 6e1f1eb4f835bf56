// The start of every test: a new launch of the game through the host, with its own saved
// settings, and the log that the game writes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {

	// GameConstants as a launch finds them; each test starts from them, as a new process would.
	static readonly (FieldInfo field, object value)[] launchValues = typeof(GameConstants).GetFields().Select(f => (f, f.GetValue(null))).ToArray();

	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	protected GameTest() {
		foreach (var (field, value) in launchValues) {
			field.SetValue(null, value);
		}
		PlayerPrefs.path = prefs;
		Console.SetOut(log);
		Host.Launch();
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Do(params string[] commands) {
		foreach (var command in commands) {
			Host.Run(command);
		}
	}

	protected static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	protected static string Scene() {
		return SceneManager.GetActiveScene().name;
	}

	protected int Count(string line) {
		return Log.Split('\n').Count(l => l.TrimEnd() == line);
	}

	/// <summary>Moves an object onto another, as the player's controller does, and runs a frame.</summary>
	protected static void MoveTo(string name, string target) {
		var p = GameObject.Find(target).transform.position;
		Do(FormattableString.Invariant($"move {name} {p.x} {p.y} {p.z}"));
	}

	/// <summary>Picks a level in level selection, unlocked if need be, and plays it.</summary>
	protected static GamePlayManager Play(int level) {
		if (PlayerPrefs.GetInt(GameConstants.unlockedLevels) < level) {
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, level);
		}
		SceneManager.LoadScene("LevelSelection");
		Do("wait 0.1", "LevelSelection.selectLevel " + level, "LevelSelection.toGamePlay", "wait 0.1");
		return Find<GamePlayManager>();
	}
}
