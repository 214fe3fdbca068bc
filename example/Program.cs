// Stands in for the Unity player and a person playing: loads the Main scene, runs its frames and taps, and prints
// what the game does. Usage: dotnet run --project example -- classic|daily|tutorial [seconds]
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

static class Program
{
	// frames: a player tapping fast, so that each landing meets a new leap within JumpPickup's grace (4.5 frames)
	const int TAP_EVERY = 4;

	static Player player;
	static bool reviveOffered, gameOver;

	static void Main(string[] args)
	{
		string mode = args.Length > 0 ? args[0] : "classic";
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 120f;
		if (mode != "classic" && mode != "daily" && mode != "tutorial") {
			Console.WriteLine("usage: classic|daily|tutorial [seconds]");
			return;
		}

		// records stay in one folder between runs, as on a phone; the tutorial needs a first run ever
		string saves = Path.Combine(Path.GetTempPath(), mode == "tutorial" ? "ring-game-first-run" : "ring-game");
		if (mode == "tutorial" && Directory.Exists(saves)) Directory.Delete(saves, true);
		Host.Reset(saves);
		if (mode != "tutorial") PlayerPrefs.SetInt(TutorialManager.TUTORIAL_PLAYED, 1);
		Listen();
		MainScene.Register();
		SceneManager.LoadScene("Main");
		Host.Frame();

		// the main menu: the daily button, or a tap
		if (mode == "daily") Host.Click(GameObject.Find("DailyButton"));
		else Host.Tap();
		for (int frame = 0; frame < seconds * 60 && !gameOver; frame++) {
			if (reviveOffered) {
				reviveOffered = false;
				Say("no thanks");
				Object.FindObjectOfType<OptInMenu>().KillMeButtonPressed();
			}
			// a second to look at the new run, then taps; none in the last quarter, so that the run ends on landing
			if (frame >= 60 && frame < seconds * 45 && frame % TAP_EVERY == 0) Host.Tap();
			Host.Frame();
		}

		Say(string.Format("{0}: score {1}, multiplier x{2}, phase {3}, obstacles destroyed {4}, best {5}",
			gameOver ? "game over" : "time up", player.getScore(), player.getScoreMultiplier(), player.phase,
			player.getNumObstaclesDestroyed(), GameManager.playingDaily ? player.getHighestScoreDaily() : player.getHighestScore()));
	}

	static void Listen()
	{
		EventManager events = EventManager.Instance;
		// a run starts in the scene loaded for it: its own ball
		events.AddListener<GameEventType.GameStartedEvent>(e => {
			player = GameObject.Find("Player").GetComponent<Player>();
			Say(GameManager.playingDaily ? "daily run started" : GameManager.tutorialModeOn() ? "tutorial run started" : "classic run started");
		});
		events.AddListener<GameEventType.ScoreIncreasedEvent>(e =>
			Say(string.Format("smashed {0}: +{1}, score {2}", e.blackExplosion ? "black" : "white", e.points, player.getScore())));
		events.AddListener<GameEventType.NewLevelReached>(e => Say("phase " + e.levelNumber));
		events.AddListener<GameEventType.CompletedLoopEvent>(e => Say("loop: multiplier x" + player.getScoreMultiplier()));
		events.AddListener<GameEventType.PowerupCollectedEvent>(e => Say("powerup " + e.type));
		events.AddListener<GameEventType.NewHighScoreReachedEvent>(e => Say("new high score"));
		events.AddListener<GameEventType.PlayerDiedEvent>(e => {
			if (e.choseSkull) return;
			Say(e.possibleRevival ? "died: revive offered" : "died");
			reviveOffered = e.possibleRevival;
		});
		events.AddListener<GameEventType.GameOverMenuBeginDispaly>(e => gameOver = true);
	}

	static void Say(string what)
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}s] {1}", Time.unscaledTime, what));
	}
}
