/*
 * Gives a pooled obstacle its tube form: each enable caches the Rigidbody2D and Obstacle, tags the
 * type as TUBE, picks the tube sprite or its all-black variant, and adds a trigger BoxCollider2D
 * once, sized to the sprite.
 */
using UnityEngine;

public class TubeObstacle : MonoBehaviour
{
	private Obstacle obstacle;
	
	private Rigidbody2D rb;

	private BoxCollider2D collider;
	void Start()
	{
		
	}

	public void EnableCollider(bool shouldEnable)
	{
		collider.enabled = shouldEnable;
	}


	void OnEnable()
	{
		if(!rb)
			rb = gameObject.GetComponent<Rigidbody2D>();
				
		obstacle = gameObject.GetComponent<Obstacle>();
		obstacle.currentType = SpawnParam.ObstacleType.TUBE;
		SpriteRenderer mR = gameObject.GetComponent<SpriteRenderer>();
		mR.sprite = GenericSingleton<SpriteManager>.Instance.Tube;
		
		if (obstacle.allBlack)
			mR.sprite = GenericSingleton<SpriteManager>.Instance.tubeAllBlack;

		if (!collider)
		{
			collider = gameObject.AddComponent<BoxCollider2D>();
			collider.isTrigger = true;
		}
		
		// Resized on every enable so the box follows whichever sprite was just chosen.
		collider.size = mR.sprite.bounds.size;
	}
	void OnDisable()
	{
	}
	
	public void DisableObstacleType()
	{
		enabled = false;
		if (collider)
			collider.enabled = false;
	}

	void Update()
	{
		// obstacle is set in OnEnable, which always runs before Update.
		if (obstacle.playerDied)
			return;
	}
}
