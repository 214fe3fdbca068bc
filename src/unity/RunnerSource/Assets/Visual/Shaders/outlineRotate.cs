using UnityEngine;

public class outlineRotate : MonoBehaviour
{

 // Start is called before the first frame update
 void Start()
 {

 }

 // Update is called once per frame
 void Update()
 {

  transform.Rotate(new Vector3(0f, 0f, 45f * Time.unscaledDeltaTime * 60f) );
 }
}
