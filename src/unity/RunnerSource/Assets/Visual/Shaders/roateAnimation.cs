using UnityEngine;

public class roateAnimation : MonoBehaviour
{

    public float rotateSpeed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		this.gameObject.transform.Rotate( new Vector3( 0, 0, -rotateSpeed * Time.unscaledDeltaTime * 60 ) );
    }
}
