/*
 * Places a spinning coin on a circle of radius 2.25 × dist around the origin, and each time the
 * player touches or jumps over it, moves it farther out to a new angle and raises CollectedCoin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public float radius;
    public float angle = 45f;
    private float dist = 2.0f;

    public float getDist(){
    	return dist;
    }
    void Start () 
	{
		// The integer overload returns 45..314, so the wrap checks below do not change it here.
		angle = UnityEngine.Random.Range(45, 315);
		if(angle > 360){
			angle -= 360;
		}
		else if(angle < 0){
			angle += 360;
		}
		// 0.017453292 converts degrees to radians.
		float tempX = Mathf.Sin(0.017453292f * angle) * 2.25f * dist;
		float tempY = Mathf.Cos(0.017453292f * angle) * 2.25f * dist;
		radius = 2.25f * dist;
		transform.position = new Vector3(tempX, tempY, 0);
	}

    public void playerJumpedOver()
    {
        ChangeCoinPosition();
    }

    void ChangeCoinPosition(){
    	// Each move adds 1 to dist, capped at 7: the first move gives radius 6.75 and the largest
    	// is 15.75.
    	dist += 1.0f;
    	if(dist > 7) dist = 7f;
    	
    	// Turns 45..179 degrees, either way with roughly equal odds.
    	float a = UnityEngine.Random.Range(45, 180);
    	if(UnityEngine.Random.Range(0, 100) > 50)
    	{
    		a = -a;
    	}
    	angle += a;

    	if(angle > 360)
    		angle -= 360;
    	else if(angle < 0)
    		angle += 360;

    	float a2 = 15;

    	// Keeps the coin at least 15 degrees from the top: 5 becomes 20 and 350 becomes 335.
    	if(angle < a2)
    	{
    		angle += 15;
    	}
    	else if(angle > 360 - a2)
    	{
    		angle -= 15;
    	}

		radius = 2.25f * dist;
    	float tempX = Mathf.Sin(0.017453292f * (angle)) * 2.25f * dist;
		float tempY = Mathf.Cos(0.017453292f * (angle)) * 2.25f * dist;
		transform.position = new Vector3(tempX, tempY, 0);
		EventManager.Instance.TriggerEvent (new GameEventType.CollectedCoin ());
    }

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.CompareTag ("Player")) 
		{
			ChangeCoinPosition();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(0, 0, 4.5f * (Time.deltaTime * 60));
	}
}
