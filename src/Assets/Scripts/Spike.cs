using UnityEngine;

// A pooled spike shot out by the explosion powerup: it flies straight on and explodes the black obstacles it
// touches (their colliders are kept on while spikes are about, see Obstacle), until it is far away or its time is up.
// Its template carries a trigger collider.
public class Spike : MonoBehaviour {

	private const float SPEED = 40f;
	private const float LIFE = 1.5f;			// seconds
	private const float MAX_DISTANCE = 70f;

	private Vector3 velocity;
	private float timeAlive;

	public static int spikesInScene {
		get { return PoolManager.spikePool.ActiveObjectCount(); }
	}

	// angle (its place in the ring of spikes) is not needed: the spike is turned to the way it flies.
	public void init(Vector3 pos, Vector3 dir, float angle) {
		transform.position = pos;
		velocity = dir.normalized * SPEED;
		transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f);
		timeAlive = 0;
	}

	void Update() {
		transform.position += velocity * Time.deltaTime;
		timeAlive += Time.deltaTime;
		if (timeAlive > LIFE || transform.position.magnitude > MAX_DISTANCE) {
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		Obstacle obstacle = other.GetComponent<Obstacle>();
		if (obstacle && obstacle.isSuperBlack) {
			obstacle.Explode();
		}
	}
}
