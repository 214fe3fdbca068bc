// The Main scene as example/ builds it, fresh for each test: its own save folder, no objects of another
// test (EventManager drops their listeners; a test's own lambdas stay, writing only to that test's
// variables), and the frames that the Unity player would run.
using System;
using System.IO;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameScene : IDisposable
{
	static readonly TextWriter console = Console.Out;
	protected readonly string saves = Path.Combine(Path.GetTempPath(), "ring-game-tests", Guid.NewGuid().ToString("N"));

	protected GameScene()
	{
		Host.Reset(saves);
		GameManager.playingDaily = false;
		AdManager.TEST_OPT_IN_VIDEO_ADS = false;
		AndroidJavaObject.calls.Clear();
	}

	/// <summary>Loads the Main scene to its main menu; a first run ever is the tutorial.</summary>
	protected void Load(bool tutorialPlayed = true)
	{
		if (tutorialPlayed) PlayerPrefs.SetInt(TutorialManager.TUTORIAL_PLAYED, 1);
		MainScene.Register();
		SceneManager.LoadScene("Main");
		Host.Frames(2);
	}

	protected static Player player { get { return GameObject.Find("Player").GetComponent<Player>(); } }
	protected static GameObject Main { get { return GameObject.Find("Main"); } }

	/// <summary>A circle obstacle from the pool, spawned by the game's own call, as ObstacleManager does.</summary>
	protected static Obstacle Spawn(bool black, Vector3 pos, float scale)
	{
		PoolManager.obstaclePool.TryGetNextObject(pos, Quaternion.identity, out GameObject go, false);
		Obstacle o = go.GetComponent<Obstacle>();
		o.spawn(new SpawnParam { type = SpawnParam.ObstacleType.CIRCLE, superBlack = black, pos = pos, scale = Vector3.one * scale });
		return o;
	}

	/// <summary>Taps in the main menu, as a person starts a classic run.</summary>
	protected void StartClassic()
	{
		Host.Tap();
		Host.Frames(2);
	}

	public virtual void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Host.exceptions);
		if (Directory.Exists(saves)) Directory.Delete(saves, true);
	}
}
