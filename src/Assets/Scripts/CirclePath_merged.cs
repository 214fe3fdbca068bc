using UnityEngine;

public class CirclePath : MonoBehaviour
{

    float radius = 2.25f;

	// Use this for initialization
	void Start () 
	{
	}
	
	public float getRadius()
    {
    	return radius;
    }
	
	// Update is called once per frame
	void Update () 
	{
		float scaler = 4.5f;
		transform.localScale = new Vector3(scaler, scaler);
		radius = scaler * 0.5f;
	}
}
