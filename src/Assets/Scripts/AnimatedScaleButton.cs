/*
 * Pulses the object's X and Y scale around normalScale by a sine wave of height scaleAmmount,
 * optionally mirrored on Y. With loop off, it plays a single 6.28-radian cycle each time
 * animateOnce resets the phase to 0.
 */
using UnityEngine;
public class AnimatedScaleButton : MonoBehaviour
{
    public float normalScale = 1.0f;
    public bool flipY;

    public bool startSmall;
    public float scaleAmmount = 0.05f;
    public float scaleSpeed = 0.125f;
    public bool loop = true;

    float num = 0.0f;

	void Start ()
	{
	    if(startSmall)
	    {
            transform.localScale = new Vector3(normalScale,normalScale,normalScale);
            // Starting the phase at -1 makes the first frame a little smaller: sin(-1) × 0.05 ≈
            // -0.042.
            num = -1f;
	    }
	    if(!loop)
	    {
	        // Starting at the end of the cycle keeps a non-looping pulse still until animateOnce
	        // is called.
	        num = 6.28f;
	    }
	}

    public void animateOnce()
    {
        num = 0;
    }
	
	void Update ()
    {
        if (loop || num < 6.28f)
        {
            float angle = Mathf.Sin(num) * scaleAmmount;
            float flip = 1;

            if (flipY)
            {
                flip = -1;
            }

            transform.localScale = new Vector3(normalScale + angle, (normalScale + angle) * flip, 1);

            

            num += scaleSpeed;
        }
    }
}
