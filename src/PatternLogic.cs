using UnityEngine;

public class PatternLogic : MonoBehaviour {

	public Material[] patterns;
	private int patternIndex;
	public Material MainMenuPattern;
	private const float normal_alpha = 0.15f;

	MeshRenderer pattern;
	bool playerInvincible;
	float alpha;
	bool inGameOverMenu;
	MeshRenderer meshRenderer;

	public Player player;

	// Use this for initialization
	void Start () {
		inGameOverMenu = false;
		playerInvincible = false;
		meshRenderer = GetComponent<MeshRenderer>();

		EventManager.Instance.AddListener<GameEventType.NewLevelReached>(OnNewLevelReached);
		EventManager.Instance.AddListener<GameEventType.QuitGame>(OnQuitGame);
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
		EventManager.Instance.AddListener<GameEventType.GameOverMenuBeginDispaly>(OnGameOverDisplay);
		EventManager.Instance.AddListener<GameEventType.InvincibilityChanged>(OnInvincibilityChanged);

		reshuffle(patterns);
		patternIndex = 0;
		pattern = GetComponent<MeshRenderer>();

		pattern.material = MainMenuPattern;
		meshRenderer.enabled = false;
		alpha = 0;
		pattern.material.color = new Color(1, 1, 1, alpha);
		playerInvincible = false;
	}

	void OnInvincibilityChanged(GameEventType.InvincibilityChanged e) {
		if (e.isInvincible == true) {
			meshRenderer.enabled = true;
			if (!playerInvincible) { //if need change patterns
				ChangePattern();
				playerInvincible = true;
			}
		} else {
			playerInvincible = false;
		}
	}

	void OnGameOverDisplay(GameEventType.GameOverMenuBeginDispaly e) {
		inGameOverMenu = true;
	}

	void OnGameStarted(GameEventType.GameStartedEvent e) {
		inGameOverMenu = false;
		pattern.material = patterns[patternIndex];
	}

	void OnQuitGame(GameEventType.QuitGame e) {
		inGameOverMenu = false;
	}

	void reshuffle(Material[] mat) { //shuffle array
		for (int i = 0; i < mat.Length; i++ ) {
			Material tmp = mat[i];
			int r = Random.Range(i, mat.Length);
			mat[i] = mat[r];
			mat[r] = tmp;
		}
	}

	void ChangePattern() {

		if(++patternIndex >= patterns.Length) {
			patternIndex = 0;
		}
		//while the player is invincible (powerup), change to the next pattern
		pattern.material = patterns[patternIndex];
	}

	void OnNewLevelReached(GameEventType.NewLevelReached e) {

	}

	// Update is called once per frame
	void Update () {
		if (meshRenderer.enabled) { //if the pattern mesh renderer is enabled (!)

			if (!playerInvincible) { //if player not invincible, need to fade out 
				if (alpha > 0) {
					alpha -= .1f * Time.deltaTime;
					pattern.material.color = new Color(1, 1, 1, alpha); //attach the color to the material

					if (alpha <= 0) { //when it's all faded out, disable renderer
						alpha = 0;
						meshRenderer.enabled = false;
						Debug.Log("disabling mesh renderer");
					}
				}
			} else { //if player is invincible, need to fade in 
				if (alpha < normal_alpha) {
					alpha += .3f * Time.deltaTime;
					if (alpha >= normal_alpha) {
						alpha = normal_alpha;
					}
					pattern.material.color = new Color(1, 1, 1, alpha); //attach color to material
				}
			}
		}
	}
}
