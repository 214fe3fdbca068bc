using UnityEngine;

public class MyCanvasLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnBecameInvisible() {
	}

	void OnBecameVisible() {
	}

	// Update is called once per frame
	void Update () {
		
	}
}
