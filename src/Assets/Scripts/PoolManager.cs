using UnityEngine;
using EZObjectPools;

// The scene's object pools, made in Awake from the templates set in the inspector.
public class PoolManager : MonoBehaviour {

	private const int SPRITE_EXPLOSIONS = 60;
	private const int OBSTACLE_EXPLOSIONS = 30;
	private const int EXTRA_POINT_CIRCLES = 30;
	private const int LIGHTS = 5;
	private const int SPIKES = 32;
	private const int LINES = 30;

	public GameObject obstacleTemplate;
	public GameObject pickupTemplate;
	public GameObject spriteExplosionTemplate;
	public GameObject obstacleExplosionTemplate;
	public GameObject extraPointCircleTemplate;
	public GameObject lightTemplate;
	public GameObject spikeTemplate;
	public GameObject lineTemplate;

	public static EZObjectPool obstaclePool;
	public static EZObjectPool pickupPool;
	public static EZObjectPool spriteExplosionPool;
	public static EZObjectPool obstacleExplosionPool;
	public static EZObjectPool extraPointCirclePool;
	public static EZObjectPool lightPool;
	public static EZObjectPool spikePool;
	public static EZObjectPool linePool;

	void Awake() {
		obstaclePool = createPool(obstacleTemplate, "Obstacles", ObstacleManager.maxObstacles);
		pickupPool = createPool(pickupTemplate, "Pickups", PickupManager.MAX_POWERUPS_AVAILABLE);
		spriteExplosionPool = createPool(spriteExplosionTemplate, "SpriteExplosions", SPRITE_EXPLOSIONS);
		obstacleExplosionPool = createPool(obstacleExplosionTemplate, "ObstacleExplosions", OBSTACLE_EXPLOSIONS);
		extraPointCirclePool = createPool(extraPointCircleTemplate, "ExtraPointCircles", EXTRA_POINT_CIRCLES);
		lightPool = createPool(lightTemplate, "Lights", LIGHTS);
		spikePool = createPool(spikeTemplate, "Spikes", SPIKES);
		linePool = createPool(lineTemplate, "Lines", LINES);
	}

	// A fixed set of clones, all made now, belonging to this scene.
	private static EZObjectPool createPool(GameObject template, string name, int size) {
		return EZObjectPool.CreateObjectPool(template, name, size, false, true, false);
	}
}
