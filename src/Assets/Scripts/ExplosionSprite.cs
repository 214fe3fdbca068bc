using UnityEngine;

// A pooled sprite explosion: grows and fades from the exploded object's size and colour, then goes back to the pool.
public class ExplosionSprite : MonoBehaviour {

	private const float GROWTH = 0.04f;		// of the scale, per frame at 60 fps
	private const float FADE = 0.05f;		// of the alpha, per frame at 60 fps

	private SpriteRenderer sprite;
	private float scale;
	private Color color;

	void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	public void setScale(float newScale) {
		scale = newScale;
		transform.localScale = new Vector3(scale, scale, 1);
	}

	public void setColor(Color newColor) {
		color = newColor;
		sprite.color = color;
	}

	void Update() {
		float frames = Time.deltaTime * 60f;
		color.a -= FADE * frames;
		if (color.a <= 0) {
			gameObject.SetActive(false);
			return;
		}
		scale += scale * GROWTH * frames;
		transform.localScale = new Vector3(scale, scale, 1);
		sprite.color = color;
	}
}
