using UnityEngine;

// A pooled line showing the track of a moving obstacle (daily challenge); it goes back to the pool with its obstacle.
public class LineObject : MonoBehaviour
{
	public GameObject obstacle;

	void Update()
	{
		if (!obstacle || !obstacle.activeInHierarchy)
			gameObject.SetActive(false);
	}

	void OnDisable()
	{
		obstacle = null;
	}
}
