using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as a player meets it: a save folder of its own, launches through the start's scenes,
// typed commands, and a look at what the scripts hold.
public abstract class Game : IDisposable
{
	protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected Game()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save);
		Debug.quiet = true;
		GameScene.Register();
	}

	public void Dispose()
	{
		Directory.Delete(save, true);
	}

	protected GameManager gm { get { return GameManager.Instance; } }

	protected void Launch(int scene = 0)
	{
		Host.Launch(scene);
	}

	// Runs typed commands; a tap that is refused fails the test.
	protected void Do(params string[] commands)
	{
		foreach (var c in commands)
		{
			string result = Host.Run(c);
			Assert.False(result.EndsWith("refused"), result);
		}
		Assert.Empty(Player.errors);
	}

	protected bool Tap(string path)
	{
		bool done = Host.Tap(path);
		Player.Frame();
		return done;
	}

	protected static T Get<T>(object target, string field) { return (T)Build.Get(target, field); }

	// The commands given, n times over.
	protected static string[] Times(int n, params string[] commands)
	{
		return Enumerable.Repeat(commands, n).SelectMany(x => x).ToArray();
	}

	protected static string Text(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

	protected static bool Shown(string path) { return Host.Find(path) != null; }

	protected string Dialog { get { return Build.Get(gm.dialogManager, "dEnum").ToString(); } }

	// A save as the game leaves it: keys and values written before the app starts.
	protected void Saved(params object[] prefs)
	{
		Player.Reset();
		for (int i = 0; i < prefs.Length; i += 2)
		{
			string key = (string)prefs[i];
			switch (prefs[i + 1])
			{
				case int v: PlayerPrefs.SetInt(key, v); break;
				case float v: PlayerPrefs.SetFloat(key, v); break;
				case string v: PlayerPrefs.SetString(key, v); break;
				case int[] v: PlayerPrefsX.SetIntArray(key, v); break;
				case float[] v: PlayerPrefsX.SetFloatArray(key, v); break;
				case bool[] v: PlayerPrefsX.SetBoolArray(key, v); break;
			}
		}
		PlayerPrefs.Save();
	}

	// The save after the tutorial: character 0 in its second form, one of each item, the given BP.
	protected void AfterTutorial(int bp = 510, params object[] more)
	{
		Saved(new object[] { "PlayerPrefsTutorial", 1, "PlayerPrefsCurrency_free", bp, "PlayerPrefsCreateCount", 1,
			"PlayerPrefsCreateNum", Slots(0, -1, 10), "PlayerPrefsCreateID", Slots(0, -1, 10),
			"PlayerPrefsCharaStage", Slots(2, 0, 1), "PlayerPrefsAnLockStory", Slots(2, -1, -1),
			"PlayerPrefsConsumeItems", new[] { 1, 1, 1, 1, 1, 1 }, "PlayerPrefsCharaLP1", Slots(1f, 0f, 1f),
			"PlayerPrefsStoryRS0", new[] { true, false, true, false, false, false, false, false, false, false, false } }.Concat(more).ToArray());
	}

	protected static int[] Slots(int first, int rest, int guide)
	{
		return Enumerable.Range(0, 11).Select(i => i == 0 ? first : i == 10 ? guide : rest).ToArray();
	}

	protected static float[] Slots(float first, float rest, float guide)
	{
		return Enumerable.Range(0, 11).Select(i => i == 0 ? first : i == 10 ? guide : rest).ToArray();
	}

	// After the start button, at home.
	protected void Start()
	{
		Launch();
		Do("tap StartButton", "wait 2");
	}
}
