using UnityEngine;

// Bursts of pooled explosions.
public static class ExplosionManager {

	private const float SPREAD = 3f;			// radius the sprite explosions scatter in
	private const float MIN_SCALE = 0.5f;
	private const float MAX_SCALE = 1.5f;

	// numExplosions sprite explosions scattered around pos, white or black, and with particles if asked.
	public static void createExplosion(Vector3 pos, int numExplosions, bool withParticles, bool black) {
		Color color = black ? Color.black : Color.white;

		for (int i = 0; i < numExplosions; i++) {
			GameObject go;
			Vector3 at = pos + (Vector3)(Random.insideUnitCircle * SPREAD);
			if (PoolManager.spriteExplosionPool.TryGetNextObject(at, Quaternion.identity, out go, false)) {
				ExplosionSprite explosion = go.GetComponent<ExplosionSprite>();
				explosion.setScale(Random.Range(MIN_SCALE, MAX_SCALE));
				explosion.setColor(color);
			}
		}

		GameObject particles;
		if (withParticles && PoolManager.obstacleExplosionPool.TryGetNextObject(pos, Quaternion.identity, out particles, false)) {
			particles.GetComponent<ParticleSystem>().Play();
		}
	}
}
