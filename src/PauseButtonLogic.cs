/*
 * Shows the pause button only during play: hidden from Awake, shown on game start outside tutorial
 * mode and after an extra life, hidden when the player dies.
 */
using UnityEngine;

public class PauseButtonLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnGameStarted(GameEventType.GameStartedEvent e) {

		if (!GameManager.tutorialModeOn()) {
			gameObject.SetActive(true);
		}
	}

	void OnPlayerDied(GameEventType.PlayerDiedEvent e) {
		gameObject.SetActive(false);
	}

	void OnEarnedExtraLife(GameEventType.EarnedExtraLife e) {
		gameObject.SetActive(true);
	}
	void Awake() {
		
		// Registered before self-deactivation so the hidden button still receives these events.
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}
}
