using UnityEngine;

// Daily challenge: a spot on the ring that shoots black triangles straight out from the ring at a steady pace
// while the player plays, until the player has gone well past it.
public class TriangleShooter : MonoBehaviour {

	private const float PASSED_ANGLE = 90f;		// degrees behind the player when it goes
	private const float TRIANGLE_SCALE = 0.8f;

	private float angle;
	private float timeBetweenShots;
	private float speed;
	private float timeUntilNextShot;
	private Player player;

	// angle: its place on the ring in degrees; timeBetweenShots in seconds; speed of the triangles.
	public void init(float angle, float timeBetweenShots, float speed) {
		this.angle = angle;
		this.timeBetweenShots = timeBetweenShots;
		this.speed = speed;
		timeUntilNextShot = timeBetweenShots;
		player = GameObject.Find("Player").GetComponent<Player>();
	}

	void Update() {
		if (Mathf.DeltaAngle(angle, player.playerAngle) > PASSED_ANGLE) {
			Destroy(gameObject);
			return;
		}

		if (!player.isPlaying()) return;

		timeUntilNextShot -= Time.deltaTime;
		if (timeUntilNextShot <= 0) {
			timeUntilNextShot = timeBetweenShots;
			shoot();
		}
	}

	private void shoot() {
		GameObject obj;
		if (!PoolManager.obstaclePool.TryGetNextObject(transform.position, Quaternion.identity, out obj, false)) return;

		SpawnParam sp = new SpawnParam();
		sp.type = SpawnParam.ObstacleType.TRIANGLE;
		sp.superBlack = true;
		sp.allBlack = true;
		sp.spawnAngle = angle;
		sp.obstacleAngle = Mathf.Repeat(angle, 360f);	// pointing out from the ring
		sp.distance = transform.position.magnitude;
		sp.pos = transform.position;
		sp.velocity = transform.position.normalized * speed;
		sp.scale = new Vector3(TRIANGLE_SCALE, TRIANGLE_SCALE, 1);
		sp.color = Color.black;
		obj.GetComponent<Obstacle>().spawn(sp);
	}
}
