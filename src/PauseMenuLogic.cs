/*
 * Runs the pause menu, freezing gameplay with Time.timeScale 0 and restoring 1 on continue. The
 * isEnabled flag guards every entry point, so repeated pause, focus-loss or back presses never
 * reopen or re-close it. Pausing swaps the banner ad for an interstitial, and quitting raises
 * QuitGame.
 */
using UnityEngine;

public class PauseMenuLogic : MonoBehaviour {

	private bool isEnabled;
	public GameObject settingsButton;

	public Player player;

	// Use this for initialization
	void Start () {
		
	}

	void Awake() {

		EventManager.Instance.AddListener<GameEventType.BackButtonPressed>(OnBackButtonPressed);
		EventManager.Instance.AddListener<GameEventType.AppLostFocus>(OnAppLostFocus);

		gameObject.SetActive(false);
	}
	/// <summary>
	/// Focus loss pauses only during active play; unlike the button path it passes false to
	/// EnableWithAnimation and shows no ads.
	/// </summary>
	void OnAppLostFocus(GameEventType.AppLostFocus e) {
		if ((isEnabled == false) && player.isPlaying()) {
			isEnabled = true;
			ExtensionMethods.EnableWithAnimation(gameObject, false, 1);
			Time.timeScale = 0;
		}
	}
	void OnBackButtonPressed(GameEventType.BackButtonPressed e) {

		if (GameManager.tutorialModeOn()) {
			return;
		}

		if (isEnabled) {
			// Back closes the menu only if it is the last dialog opened or none is recorded;
			// otherwise the press falls through, and the isEnabled check makes the pause call a
			// no-op.
			if (DialogAnimation.lastDialogOpened == gameObject || DialogAnimation.lastDialogOpened == null) {
				OnContinue();
				return;
			}
		}

		if (player.isPlaying()) {
			OnPausedButtonPressed();
		}
	}

	public void OnPausedButtonPressed() {
		if (!isEnabled) {
			isEnabled = true;
			ExtensionMethods.EnableWithAnimation(gameObject, true, 1);
			Time.timeScale = 0;

			AdManager._Instantiate.HideBannel();
			AdManager._Instantiate.ShowInterstitial();
		}
	}

	public void OnContinue() {
		if (isEnabled) {
			isEnabled = false;
			ExtensionMethods.DisableWithAnimation(gameObject);
			AdManager._Instantiate.ShowBannel();
			Time.timeScale = 1;

		}
	}

	public void OnQuit() {
		if (isEnabled) {
			isEnabled = false;
			ExtensionMethods.DisableWithAnimation(gameObject);
			AdManager._Instantiate.HideBannel();
			EventManager.Instance.TriggerEvent(new GameEventType.QuitGame());
		}
	}
}
