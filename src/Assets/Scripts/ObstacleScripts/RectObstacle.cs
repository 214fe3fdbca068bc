/*
 * Gives a pooled obstacle its square form: each enable tags the Obstacle as SQUARE, picks the
 * normal or all-black rounded-square sprite, adds a trigger BoxCollider2D once, and fits the box
 * to that sprite's bounds.
 */
using UnityEngine;

public class RectObstacle : MonoBehaviour
{

	private BoxCollider2D collider;
	void Start()
	{
	}

	public void EnableCollider(bool shouldEnable)
	{
		// collider is created in OnEnable, so this needs the object to have been enabled once.
		collider.enabled = shouldEnable;
	}
	
	void OnEnable()
	{
		gameObject.GetComponent<Obstacle>().currentType = SpawnParam.ObstacleType.SQUARE;
		SpriteRenderer mR = gameObject.GetComponent<SpriteRenderer>();
		mR.sprite = GenericSingleton<SpriteManager>.Instance.RoundSquare;
		if (gameObject.GetComponent<Obstacle>().allBlack)
			mR.sprite = GenericSingleton<SpriteManager>.Instance.RoundSquareAllBlack;

		if (!collider)
		{
			collider = gameObject.AddComponent<BoxCollider2D>();
			collider.isTrigger = true;
		}
		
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
	}
}
