/*
 * Places a square at (0, 2.25), rotated 45 degrees, that spins and shrinks every physics step;
 * once its scale reaches zero it is moved off-screen to (-100, -100) until reset restores full
 * size and position.
 */
using UnityEngine;

public class ComboSquare : MonoBehaviour 
{
	public void reset()
	{
		transform.localScale = new Vector3(1, 1, 1);
		transform.rotation = Quaternion.identity;
		transform.Rotate(new Vector3(0, 0, 45f));
		resetPosition();
	}

	private void resetPosition()
	{
		float dist = 2.25f;
		float a = UnityEngine.Random.Range(0, 360);
		a = 0;	
		float tempX = Mathf.Sin((0.017453292f) * a) * dist;
		float tempY = Mathf.Cos((0.017453292f) * a) * dist;

		transform.position = new Vector3(tempX, tempY, 0);
	}

	void Start () 
	{
		gameObject.tag = "ComboSquare";
		resetPosition();
	}

	public void playerHasPickedUp()
	{
		reset();
	}
	
	void FixedUpdate () 
	{
		transform.Rotate(new Vector3(0, 0, 0.5f));
		if(transform.localScale.x > 0)
		{
			// At 0.006 per fixed step, a square of scale 1 takes about 167 steps to vanish.
			transform.localScale -= new Vector3(0.006f, 0.006f, 0);
		}
		else
		{
			transform.position = new Vector3(-100, -100, 0);
		}	
	}
}
