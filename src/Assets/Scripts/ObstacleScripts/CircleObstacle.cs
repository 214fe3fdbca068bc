/*
 * Gives a pooled obstacle its circle form and motion. Each enable tags the Obstacle as CIRCLE,
 * shows the white circle sprite or, for a black obstacle, the black one, and adds a trigger
 * CircleCollider2D only the first time; spawn repeats the sprite choice. Update makes black
 * circles that are not sucked in orbit the origin on even levels.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class CircleObstacle : MonoBehaviour
{
	private Obstacle obstacle;

	SpriteRenderer mRenderer;
	
	private ObstacleManager om;
	private Color Gray = new Color(0.1f, 0.1f, 0.1f, 1);
	
	private CircleCollider2D collider;
	private Rigidbody2D rb;

	void Start()
	{
		om = GameObject.Find("Main").GetComponent<ObstacleManager>();
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	private void Awake()
	{	
	}
	
	public void spawn()
	{
		SpriteRenderer mR = gameObject.GetComponent<SpriteRenderer>();
		mR.sprite = GenericSingleton<SpriteManager>.Instance.WhiteCircle;
		
		// mRenderer and obstacle are set only in OnEnable, so spawn needs the object to have been
		// enabled once.
		mRenderer.color = Color.white;
		
		if (obstacle.isSuperBlack)
			mR.sprite = GenericSingleton<SpriteManager>.Instance.circleObstacle;
	}

	public void EnableCollider(bool shouldEnable)
	{
		collider.enabled = shouldEnable;
	}
	
	void OnEnable()
	{
		
		obstacle = GetComponent<Obstacle>();
		mRenderer = GetComponent<SpriteRenderer>();
		gameObject.GetComponent<Obstacle>().currentType = SpawnParam.ObstacleType.CIRCLE;
		SpriteRenderer mR = gameObject.GetComponent<SpriteRenderer>();
		mR.sprite = GenericSingleton<SpriteManager>.Instance.WhiteCircle;
		
		mRenderer.color = Color.white;
		
		if (obstacle.isSuperBlack)
			mR.sprite = GenericSingleton<SpriteManager>.Instance.circleObstacle;

		if (!collider)
		{
			collider = gameObject.AddComponent<CircleCollider2D>();
			collider.isTrigger = true;
		}
		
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
		if (obstacle.playerDied)
			return;
		
		if (obstacle.isSuperBlack && !obstacle.suckedIn) {
		       
			// Multiples of four lower the angle, other even levels raise it, by 0.125 degrees per
			// sixtieth of a second (7.5 per second); odd levels leave it still.
			if (om.currentLevel % 2 == 0)
			{
				if (om.currentLevel % 4 == 0)
					obstacle.angle -= 0.125f * Time.deltaTime * 60;
				else
					obstacle.angle += 0.125f * Time.deltaTime * 60;
				
				if (obstacle.angle > 360)
					obstacle.angle -= 360;
				else if (obstacle.angle < 0)
					obstacle.angle += 360;

				var x = 0f;
				var y = 0f;
				
				// Same clockwise-from-up sin/cos layout as the spawn params, at a fixed 2.25 per
				// unit of dist.
				x = (Mathf.Sin(Mathf.Deg2Rad * obstacle.angle) * 2.25f * obstacle.dist);
				y = (Mathf.Cos(Mathf.Deg2Rad * obstacle.angle) * 2.25f * obstacle.dist);
				rb.position = new Vector3(x, y, 0);
				rb.rotation = -obstacle.angle;
			}
			
		}
	}
}
