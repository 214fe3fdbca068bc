using UnityEngine;

// A pooled flash of light where a powerup goes off: it spreads and fades, then goes back to the pool.
// The black hole's is a darker, larger and longer one.
public class LightExplosion : MonoBehaviour {

	private const float NORMAL_SCALE = 12f;
	private const float NORMAL_FADE = 2.5f;			// alpha per second
	private const float BLACK_HOLE_SCALE = 30f;
	private const float BLACK_HOLE_FADE = 1.25f;

	private SpriteRenderer sprite;
	private Color color;
	private float targetScale;
	private float fadeSpeed;

	void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	// Every flash handed out by the pool starts as a normal one.
	void OnEnable() {
		begin(Color.white, NORMAL_SCALE, NORMAL_FADE);
	}

	public void setAsBlackHole() {
		begin(Color.black, BLACK_HOLE_SCALE, BLACK_HOLE_FADE);
	}

	private void begin(Color c, float scale, float fade) {
		color = c;
		targetScale = scale;
		fadeSpeed = fade;
		transform.localScale = new Vector3(0.001f, 0.001f, 1);
		sprite.color = color;
	}

	// in real time: the black hole's slow motion must not stretch its flash
	void Update() {
		color.a -= fadeSpeed * Time.unscaledDeltaTime;
		if (color.a <= 0) {
			gameObject.SetActive(false);
			return;
		}
		float scale = transform.localScale.x + (targetScale - transform.localScale.x) * 0.2f * Time.unscaledDeltaTime * 60f;
		transform.localScale = new Vector3(scale, scale, 1);
		sprite.color = color;
	}
}
