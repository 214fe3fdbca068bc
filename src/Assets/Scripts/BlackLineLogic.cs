/*
 * Sweeps a line from the world origin out to 99999 units, turning 0.5° per 60 fps frame, which is
 * a full turn every 12 s. The angle is measured clockwise from +Y because x uses sine and y uses
 * cosine.
 */
using System;
using UnityEngine;

public class BlackLineLogic : MonoBehaviour
{
    LineRenderer line;
    const float lineLength = 99999f;
    float angle = 0;

    // Use this for initialization
    void Start()
    {
        line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    angle += 0.5f * Time.smoothDeltaTime * 60;

	    if (angle > 360)
	    {
	        angle -= 360;
	    }

        float x = (float)Math.Sin((Math.PI / 180) * angle) * lineLength;
        float y = (float)Math.Cos((Math.PI / 180) * angle) * lineLength;
        line.SetPosition(0, new Vector3(0, 0, 0));
        line.SetPosition(1, new Vector3(x, y, 0));
    }
}
