/*
 * Subscribes to invincibility-change events when it starts; the handler, updateColor, hasSpawned,
 * OnEnable and Update all have empty bodies, so the shown code changes no colour.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ObstacleColorChanger : MonoBehaviour
{
	private Obstacle obstacle;
	SpriteRenderer mRenderer;
	
	private Player player;

	private Color Gray = new Color(0.1f, 0.1f, 0.1f, 1);
	
	private float colorAmmt;
	private float targetColorAmmt;

	void Start()
	{
		EventManager.Instance.AddListener<GameEventType.InvincibilityChanged>(OnPlayerInvincibilityChanged);	
	}

	void updateColor()
	{
		
	}

	private void OnEnable()
	{		
	}
	
	public void OnPlayerInvincibilityChanged(GameEventType.InvincibilityChanged e)
	{
	}
	
	public void hasSpawned()
	{
	}
	
	void Update()
	{
		
	}
}
