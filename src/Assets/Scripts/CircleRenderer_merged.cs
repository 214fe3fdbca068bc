/*
 * Draws a closed ellipse outline with a LineRenderer in local space; Init must run first to set
 * the radii and point count, then CreatePoints fills every position.
 */
using UnityEngine;

public class CircleRenderer : MonoBehaviour 
{
	public int segments;
	public float xradius;
	public float yradius;
	LineRenderer line;
	
	public void Init(int numSegments, float radius)
	{
		line = gameObject.GetComponent<LineRenderer>();
		line.sortingLayerName = "Background";
		
		segments = numSegments;
		xradius = yradius = radius;
		
		// One extra point repeats the first so the outline closes.
		line.positionCount = segments + 1;
		line.useWorldSpace = false;
		CreatePoints ();
	}
	
	void Start () 
	{
	
	}
	
	void CreatePoints ()
    {
        float x;
        float y;
        float z = 0f;

        float angle = 0f;
        
        for (int i = 0; i < (segments + 1); i++)
        {
            // Sine for x and cosine for y start at the top (0, yradius) and run clockwise.
            x = Mathf.Sin (Mathf.Deg2Rad * angle) * xradius;
            y = Mathf.Cos (Mathf.Deg2Rad * angle) * yradius;

            line.SetPosition (i,new Vector3(x,y,z) );

            angle += (360f / segments);
        }
    }
}
