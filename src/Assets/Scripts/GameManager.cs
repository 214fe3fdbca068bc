using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start of play: the main menu, the start of each run, its end (game over) and the way back.
public class GameManager : MonoBehaviour {

	public const string MAIN_SCENE = "Main";

	// the motion blur is costly: it is only used while the game keeps this frame rate
	private const float MIN_FPS_FOR_MOTION_BLUR = 40f;

	public static bool playingDaily = false;

	private static bool mainMenu = true;
	// set before the scene is loaded again for a run (from the main menu, or to play again): the new scene starts it at once
	private static bool startRunOnLoad = false;

	private bool startRunNow;
	private bool reviveOffered;
	private bool reviveOfferClosed;
	private bool runOver;
	private bool gameOverShown;
	private float timeSinceRunOver;

	public static bool inMainMenu() {
		return mainMenu;
	}

	public static bool tutorialModeOn() {
		return PlayerPrefs.GetInt(TutorialManager.TUTORIAL_PLAYED, 0) == 0;
	}

	public static bool useMotionBlur() {
		return Time.unscaledDeltaTime <= 1f / MIN_FPS_FOR_MOTION_BLUR;
	}

	void Awake() {
		mainMenu = true;
		startRunNow = startRunOnLoad;
		startRunOnLoad = false;
		// the background takes the run's colours (the day's, in daily) in its Start: it starts after the run
		GetComponent<BackgroundColorManager>().enabled = !startRunNow;

		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
		EventManager.Instance.AddListener<GameEventType.VideoSuccess>(OnVideoSuccess);
		EventManager.Instance.AddListener<GameEventType.VideoFailure>(OnVideoFailure);
		EventManager.Instance.AddListener<GameEventType.HideOpinMenu>(OnHideOpinMenu);
		EventManager.Instance.AddListener<GameEventType.QuitGame>(OnQuitGame);
		EventManager.Instance.AddListener<GameEventType.BackExitGameButtonPressed>(OnBackExitGameButtonPressed);
	}

	// The main menu's daily challenge button: the run starts as the scene loads again.
	public void OnDailyButtonPressed() {
		if (!mainMenu) return;

		playingDaily = true;
		loadMainScene(true);
	}

	private void startRun() {
		mainMenu = false;
		EventManager.Instance.TriggerEvent(new GameEventType.GameStartedEvent());
	}

	// a new touch (a finger kept on the screen is none), and not on a button: the daily, settings or pause button is
	// pressed as the first finger (pointer 0) goes down, and clicks only when it lifts. The ball leaps on the same taps.
	public static bool tapped() {
		return Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject(0);
	}

	// Loads the scene again: everything is back as at the start, and time runs again (the pause stops it).
	private void loadMainScene(bool playAgain) {
		startRunOnLoad = playAgain;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		SceneManager.LoadScene(MAIN_SCENE);
	}

	void OnPlayerDied(GameEventType.PlayerDiedEvent e) {
		if (e.possibleRevival) {
			reviveOffered = true;
			return;
		}
		endRun();
	}

	void OnEarnedExtraLife(GameEventType.EarnedExtraLife e) {
		reviveOffered = false;
	}

	void OnVideoSuccess(GameEventType.VideoSuccess e) {
		reviveOffered = false;
	}

	// The revive offer closes when its video fails: the run is over.
	void OnVideoFailure(GameEventType.VideoFailure e) {
		if (reviveOffered) endRun();
	}

	// The offer is hidden by a plugin reply (video or purchase), which may revive right after: Update decides.
	void OnHideOpinMenu(GameEventType.HideOpinMenu e) {
		reviveOfferClosed = reviveOffered;
	}

	private void endRun() {
		reviveOffered = false;
		runOver = true;
		timeSinceRunOver = 0;
		AnalyticsManager.LogGameOverEvent();
	}

	void OnQuitGame(GameEventType.QuitGame e) {
		playingDaily = false;
		loadMainScene(false);
	}

	void OnBackExitGameButtonPressed(GameEventType.BackExitGameButtonPressed e) {
		Application.Quit();
	}

	void OnApplicationFocus(bool hasFocus) {
		if (!hasFocus) EventManager.Instance.TriggerEvent(new GameEventType.AppLostFocus());
	}

	void OnApplicationPause(bool paused) {
		if (paused) EventManager.Instance.TriggerEvent(new GameEventType.AppLostFocus());
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			EventManager.Instance.TriggerEvent(new GameEventType.BackButtonPressed());
		}

		// after every Start of the new scene, so that all its listeners hear the start
		if (startRunNow) {
			startRunNow = false;
			startRun();
			GetComponent<BackgroundColorManager>().enabled = true;
			return;
		}

		// UnityHelper._isMainMenu is set while the settings menu is open over the main menu
		if (mainMenu) {
			if (tapped() && !UnityHelper._isMainMenu) loadMainScene(true);
			return;
		}

		// the offer closed with no revive: the run is over
		if (reviveOfferClosed) {
			reviveOfferClosed = false;
			if (reviveOffered) endRun();
		}

		if (gameOverShown) {
			if (tapped()) loadMainScene(true);
			return;
		}

		// the game over menu waits for the ad that AdManager may show first
		if (runOver) {
			timeSinceRunOver += Time.unscaledDeltaTime;
			if (timeSinceRunOver >= AdManager.GameOverMenuDelaySeconds) {
				gameOverShown = true;
				EventManager.Instance.TriggerEvent(new GameEventType.GameOverMenuBeginDispaly());
			}
		}
	}
}
