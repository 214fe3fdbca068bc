using UnityEngine;

// Everything Obstacle.spawn needs to place one obstacle.
public class SpawnParam
{
	public enum ObstacleType
	{
		CIRCLE = 0,
		SQUARE,
		TRIANGLE,
		TUBE,
		NONE
	}

	public ObstacleType type = ObstacleType.NONE;
	public int id;
	public Vector3 pos;
	public Quaternion rot = Quaternion.identity;
	public float rotZ;
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float rotationalVelocityAroundPath;
	public float spawnAngle;		// degrees around the ring
	public float obstacleAngle;		// the obstacle's own rotation (daily)
	public float distance;			// from the ring's centre (daily)
	public Vector2 movementLength;
	public Vector2 movementSpeed;
	public bool superBlack;
	public bool allBlack;
	public bool isDestroyer;
	public bool forceWorthExtra;
	public LineObject lineObject;
}
