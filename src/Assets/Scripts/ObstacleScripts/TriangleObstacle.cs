/*
 * Gives a pooled obstacle its spike form: each enable tags the Obstacle as TRIANGLE, picks the
 * rounded-triangle sprite or its all-black variant from allBlack, and adds a trigger
 * PolygonCollider2D once.
 */
using UnityEngine;

public class TriangleObstacle : MonoBehaviour
{

	private PolygonCollider2D collider;
	void Start()
	{
	}

	void OnEnable()
	{
		Obstacle o = gameObject.GetComponent<Obstacle>();
		o.currentType = SpawnParam.ObstacleType.TRIANGLE;
		SpriteRenderer mR = gameObject.GetComponent<SpriteRenderer>();

		if(o.allBlack)
			mR.sprite = GenericSingleton<SpriteManager>.Instance.RoundedTriangle_allBlack;
		else
			mR.sprite = GenericSingleton<SpriteManager>.Instance.RoundedTriangle;

		if (!collider)
		{
			collider = gameObject.AddComponent<PolygonCollider2D>();
			collider.isTrigger = true;
		}
	}

	public void EnableCollider(bool shouldEnable)
	{
		// Needs OnEnable to have run once, since that is where collider is created.
		collider.enabled = shouldEnable;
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
	}
}
