/*
 * Shows the revive offer after the player dies with revives left, fades and stretches it open,
 * then either fades it out into a rewarded video or dismisses it. OnPlayerDied resets the buttons
 * and flags, chooses which revive options and prices to show, and activates the object. Update
 * then animates from two flags, readyToPlayVideo and removeScreen, using unscaled time so the
 * animation also runs while the game is paused. Declining, by button or back key, raises OptedOut
 * and a follow-up PlayerDiedEvent; the other handlers only hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SmartLocalization;

public class OptInMenu : MonoBehaviour {

	public GameObject playVideoButton;
	public GameObject noThanksButton;

	public GameObject ReviveOneObj;
	public GameObject ReviveAllObj;

	public Image playVideoIcon;

	/// <summary>
	/// Set while the fade-out toward the video runs; it suspends the fade-in and bounce until
	/// Update starts the video and clears it.
	/// </summary>
	private bool readyToPlayVideo;
	private bool showAdOnSkull;
	public TextMeshProUGUI optInText;

	public Player player;
	public AdManager adManager;
	public Text ContinueRevive;
	public Text ContinueAllRevive;

	// Use this for initialization
	void Start () {

		// Awake deactivates the object, so this first runs when OnPlayerDied first activates it;
		// it repeats that reset and zeroes alpha so the first fade-in starts from invisible.
		removeScreen = false;
		readyToPlayVideo = false;
		timeSinceHitPlayVideo = 0;

		playVideoButton.GetComponent<AnimatedScaleButton>().enabled = true;

		if (!canvasGroup) {
			canvasGroup = GetComponent<CanvasGroup>();
		}
		canvasGroup.alpha = 0;
	}

	void Awake() {

		// Listeners are registered before the object deactivates itself, so the panel still
		// receives death, extra-life and hide events while hidden.
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
		EventManager.Instance.AddListener<GameEventType.HideOpinMenu>(HideOptInGameObj);
		EventManager.Instance.AddListener<GameEventType.BackButtonPressed>(OnBackButtonPressed);
		gameObject.SetActive(false);

		if (!canvasGroup) {
			canvasGroup = GetComponent<CanvasGroup>();
		}
		canvasGroup.alpha = 0;
	}

	void OnBackButtonPressed(GameEventType.BackButtonPressed e) {
		// Back acts only once the panel is active and at least half faded in, and then behaves
		// exactly like declining.
		if (gameObject.activeInHierarchy && canvasGroup.alpha >= 0.5f) {
			KillMeButtonPressed();
		}
	}

	public void VideoPlayButtonPressed() {
		// Update sees this flag, fades the panel out and launches the video once alpha reaches
		// zero; both buttons stay frozen until then.
		readyToPlayVideo = true;

		playVideoButton.GetComponent<AnimatedScaleButton>().enabled = false;
		noThanksButton.GetComponent<AnimatedScaleButton>().enabled = false;

		playVideoButton.GetComponent<Button>().interactable = false;
		noThanksButton.GetComponent<Button>().interactable = false;

		EventManager.Instance.TriggerEvent(new GameEventType.OptedIn());
	}

	public void ContinueReviveOne() {
		// Starts a store purchase for this product id; the single-revive and revive-all buttons
		// pass different ids.
		UnityHelper.Unity_Billing("coin_pack_2");
	}
	public void ContinueReviveAll() {
		UnityHelper.Unity_Billing("coin_pack_3");
	}


	private void HideOptInGameObj(GameEventType.HideOpinMenu e)
	{
		Debug.Log("Hide OptIn Game Obj");
		canvasGroup.alpha = 0;
			gameObject.SetActive(false);
	}

	public void KillMeButtonPressed() {
		// Declining hides the panel at once, freezes both buttons, raises OptedOut and then a
		// PlayerDiedEvent that this class's own OnPlayerDied also receives; that handler rebuilds
		// the panel only if the event allows revival.
		readyToPlayVideo = false;
		gameObject.SetActive(false);

		canvasGroup.alpha = 0;
		AdManager._Instantiate.HideBannel();

		playVideoButton.GetComponent<AnimatedScaleButton>().enabled = false;
		noThanksButton.GetComponent<AnimatedScaleButton>().enabled = false;

		playVideoButton.GetComponent<Button>().interactable = false;
		noThanksButton.GetComponent<Button>().interactable = false;

		removeScreen = true;

		EventManager.Instance.TriggerEvent(new GameEventType.OptedOut());
		EventManager.Instance.TriggerEvent(new GameEventType.PlayerDiedEvent(false, true, showAdOnSkull));
	}
	void OnEarnedExtraLife(GameEventType.EarnedExtraLife e) {
		Debug.Log("复活隐藏");
		gameObject.SetActive(false);
		canvasGroup.alpha = 0;

	}

	void OnPlayerDied(GameEventType.PlayerDiedEvent e) {
		if (e.possibleRevival) { //if player has revives left

			// Undo anything a previous opt-in or decline changed, including button scales shrunk
			// by the dismiss animation.
			readyToPlayVideo = false;
			removeScreen = false;
			playVideoButton.GetComponent<AnimatedScaleButton>().enabled = true;
			noThanksButton.GetComponent<AnimatedScaleButton>().enabled = true;

			playVideoButton.transform.localScale = new Vector3(1,1,1);
			noThanksButton.transform.localScale = new Vector3(1f,1f,1);


			playVideoButton.GetComponent<Button>().interactable = true;
			noThanksButton.GetComponent<Button>().interactable = true;

			timeSinceHitPlayVideo = 0;
			showAdOnSkull = false;

			gameObject.SetActive(true); 
			// The panel starts flat; once alpha passes .5, Update closes 10% of the remaining gap
			// to 1 each frame, so y goes 0.1, 0.19, 0.271 and so on.
			transform.localScale = new Vector3(1,0,1);

			int score = player.getScore();
			int highScore = player.getHighestScore();
			int scoreDiff = highScore-score;

	      {
				// If the full revive is already owned, the prompt becomes the extra-life text with
				// a heart icon and both purchase options are hidden; otherwise both are offered.
				if(Purchaser.hasReviveAll())
				{
					optInText.text = LocalizationManager.EarnedExtraLife;
					playVideoIcon.rectTransform.sizeDelta = new Vector2(160, 160);
					playVideoIcon.sprite = SpriteManager.Instance.heartIcon;
					ReviveOneObj.SetActive(false);
					ReviveAllObj.SetActive(false);
				}
				else
				{
					ReviveOneObj.SetActive(true);
					ReviveAllObj.SetActive(true);
				}
				// The play button shows when an ad is ready or the full revive is owned; otherwise
				// only buying or declining is possible.
				if (e.possibleRevival && AdManager.isMediaPrepared) {
					playVideoButton.SetActive(true);
				} else if (Purchaser.hasReviveAll()) {
					playVideoButton.SetActive(true);
				} else {
					playVideoButton.SetActive(false);
				}
			}
		  // Labels start as a dash plus text and switch to the store price only when the price
		  // dictionary has an entry for that product.
		  ContinueRevive.text = "- " + LocalizationManager.ContinueRevive;
		  ContinueAllRevive.text = "- " + LocalizationManager.ContinueAllRevive;
			if (
				UnityHelper.Instance.GetDicPurchasePrice.ContainsKey("coin_pack_2")
			)
			{
				ContinueRevive.text = UnityHelper.Instance.GetDicPurchasePrice["coin_pack_2"]+" "+LocalizationManager.ContinueRevive;
			}
			if (
				UnityHelper.Instance.GetDicPurchasePrice.ContainsKey("coin_pack_3")
			)
			{
				ContinueAllRevive.text = UnityHelper.Instance.GetDicPurchasePrice["coin_pack_3"] + " " + LocalizationManager.ContinueAllRevive;
			}

		}

	}

	private bool removeScreen;
	private CanvasGroup canvasGroup;
	private float timeSinceHitPlayVideo;
	// Update is called once per frame
	void Update () {
		// Rates use unscaledDeltaTime times 60, so a step such as .05 is per frame at 60 fps and
		// still advances while Time.timeScale is 0.
		float increment = 3 * Time.unscaledDeltaTime;

		// Dismissal drops alpha .05 per 60 fps frame, about 20 frames, then deactivates the panel;
		// the no-thanks button shrinks 3 units per second and hides once its scale goes negative.
		// The return skips the fade-in below.
		if (removeScreen) {
			Debug.Log("进入到关闭screen");
			canvasGroup.alpha -= .05f * Time.unscaledDeltaTime * 60;
			if (canvasGroup.alpha < 0) {
				canvasGroup.alpha = 0;
				removeScreen = false;
				gameObject.SetActive(false);
			}

			if (!readyToPlayVideo) {
				noThanksButton.transform.localScale -= new Vector3(increment, increment, increment);
				if (noThanksButton.transform.localScale.x < 0) {
					noThanksButton.SetActive(false);
				}
			}
			return;
		}
		if (readyToPlayVideo == false) {
			// Fade-in gains .01 per 60 fps frame, about 100 frames to full opacity.
			if (canvasGroup.alpha < 1) {
				canvasGroup.alpha += .01f * Time.unscaledDeltaTime * 60; //increment transparency
				if (canvasGroup.alpha > 1) {
					canvasGroup.alpha = 1;
				}
			}
		}

		if (!readyToPlayVideo) {
			if (canvasGroup.alpha > .5f) { //bounce animation
				float currentSizeY = transform.localScale.y;
				transform.localScale += new Vector3(0, ((1 - currentSizeY) * 0.1f), 0);
			}
		}

		if (readyToPlayVideo == true) { //fade out after clicking play-for-life

			// Same .05 rate as dismissal; at zero, alpha snaps back to 1 and both buttons are
			// re-enabled before the video starts.
			if (canvasGroup.alpha > 0) {
				canvasGroup.alpha -= .05f * Time.unscaledDeltaTime * 60;
				if (canvasGroup.alpha <= 0) {
					canvasGroup.alpha = 1;
					readyToPlayVideo = false; //have it looping videos, until player has completed a video

					playVideoButton.GetComponent<AnimatedScaleButton>().enabled = true;
					noThanksButton.GetComponent<AnimatedScaleButton>().enabled = true;

					playVideoButton.GetComponent<Button>().interactable = true;
					noThanksButton.GetComponent<Button>().interactable = true;
					// The AdManager is looked up on the object named Main at this moment rather
					// than through the adManager field.
					GameObject.Find("Main").GetComponent<AdManager>().startVideo();
				}
			}
		}
	}
}
