using UnityEngine;

// The first run ever: after a few white obstacles, a powerup at the spawn point ahead of the player;
// once it is used, the first black obstacle at that point; then the run goes on as a classic one.
public class TutorialManager : MonoBehaviour {

	public const string TUTORIAL_PLAYED = "tutorialPlayed";

	private const int OBSTACLES_BEFORE_POWERUP = 5;
	private const float SPAWN_ANGLE_AHEAD = 40f;		// degrees ahead of the player
	private const float SPAWN_DISTANCE = 3f;			// in ring radii from the centre

	public bool powerupSpawned;
	public bool blackSpawned;
	public Vector3 powerupPos;
	public Vector3 blackPos;

	private bool powerupCollected;

	private static Player player;
	private static CirclePath circlePath;

	void Start() {
		player = GameObject.Find("Player").GetComponent<Player>();
		circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();

		EventManager.Instance.AddListener<GameEventType.PowerupCollectedEvent>(OnPowerupCollected);
		EventManager.Instance.AddListener<GameEventType.GameOverMenuBeginDispaly>(OnGameOverDisplay);
	}

	public static Vector2 getNextSpawnPoint() {
		float angle = Mathf.Deg2Rad * (player.playerAngle + SPAWN_ANGLE_AHEAD);
		float distance = circlePath.getRadius() * SPAWN_DISTANCE;
		return new Vector2(Mathf.Sin(angle) * distance, Mathf.Cos(angle) * distance);
	}

	// Powerups wait for the tutorial's own one, then for the black obstacle lesson to be over.
	public bool readyToSpawnPoewerup() {
		if (!powerupSpawned) return player.getNumObstaclesDestroyed() >= OBSTACLES_BEFORE_POWERUP;
		return blackSpawned;
	}

	// The first black comes once the tutorial's powerup has been used up.
	public bool readyToSpawnBlackObstacle() {
		return powerupCollected && !blackSpawned && !player.isBlasting;
	}

	void OnPowerupCollected(GameEventType.PowerupCollectedEvent e) {
		if (powerupSpawned) powerupCollected = true;
	}

	void OnGameOverDisplay(GameEventType.GameOverMenuBeginDispaly e) {
		if (GameManager.tutorialModeOn() && !GameManager.playingDaily) {
			PlayerPrefs.SetInt(TUTORIAL_PLAYED, 1);
		}
	}
}
