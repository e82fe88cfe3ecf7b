// Test helper: a fresh start of the program on an empty save, the start's commands, and what it printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine, ES2.file, Console.Out and the UnityEngine statics are shared, so the assembly runs tests
/// one at a time; each instance is a fresh start.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		// Deleted before Start so Menu and the map see an empty save.
		ES2.file = Path.Combine(Path.GetTempPath(), "HeroTower-test.es2");
		File.Delete(ES2.file);
		// Redirected before Start so everything the start prints is captured.
		Console.SetOut(output);
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(ES2.file);
	}

	// Runs the start's commands, one per line, and returns what the program printed meanwhile.
	protected string Run(params string[] commands)
	{
		// Cleared first so the result holds only these commands' output.
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Host.Run(command);
		return output.ToString();
	}

	// Runs the game until the condition holds, for at most that many seconds; whether it held.
	protected static bool Until(Func<bool> condition, float seconds)
	{
		// 0.05 s is 3 frames at 60 a second, so Until(c, 1) checks about 20 times over 60 frames.
		// The check after the loop counts a condition that turns true on the last step.
		for (float t = 0; t < seconds && !condition(); t += 0.05f) Engine.Step(3);
		return condition();
	}

	protected static GameObject Find(string name) { return Engine.SceneObjects().LastOrDefault(o => o.name == name && o.activeInHierarchy); }
	protected static string Text(string name) { return Find(name).GetComponent<tk2dTextMesh>().text; }
	protected static string Sprite(string name) { return Find(name).GetComponent<tk2dBaseSprite>().CurrentSpriteName; }
	protected static int Saved(string key) { return ES2.Load<int>(key); }
	protected static int[] SavedArray(string key) { return ES2.LoadArray<int>(key); }

	// Straight into a stage, as the map and shop would leave the save, with the first tutorial done.
	protected Tower Stage(int stage, int towerLevel = 0)
	{
		// Forty stages of stars, none earned; both tutorials are marked done so neither stops
		// time.
		ES2.Save(new int[40], "star");
		ES2.Save(stage, "current_stage");
		ES2.Save(stage, "unlock_stage");
		ES2.Save(towerLevel, "tower_level");
		ES2.Save(1, "tutorial1");
		ES2.Save(1, "tutorial2");
		Engine.LoadLevel("GamePlay");
		// One step so the GamePlay scene's objects exist for Find.
		Engine.Step();
		return Find("Tower").GetComponent<Tower>();
	}

	// The spawner's prefab of that name, sent on a lane by the test instead of the spawner, which stops.
	protected static GameObject Send(string enemy, float x = 3, float y = -2.5f)
	{
		GameObject spawner = Engine.SceneObjects().First(o => o.name == "Spawner");
		// Enemies already there are destroyed and the spawner is turned off, so it sends no more.
		foreach (GameObject o in Engine.SceneObjects().Where(o => o.name.StartsWith("enemy_"))) UnityEngine.Object.Destroy(o);
		spawner.SetActive(false);
		GameObject prefab = spawner.GetComponent<SpawnerController>().enemies.First(e => e.name == enemy);
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	protected static FinishStageController Finish() { GameObject panel = Find("FinishStage(Clone)"); return panel == null ? null : panel.GetComponent<FinishStageController>(); }

	// From the menu to the shop of a stage that the save has unlocked.
	protected void ToShop(int stage = 1)
	{
		// _gStage names count from zero: stage 1 is _gStage0.
		Run("click play", "wait 1.5", "click _gStage" + (stage - 1), "wait 0.5");
		Assert.Equal("Shop", Engine.loadedLevel);
	}
}
