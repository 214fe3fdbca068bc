using UnityEngine;

public class test_tutorial_logic : MonoBehaviour
{
	public GameObject bubble_test;

	// Start is called before the first frame update
	void Start()
	{
		
	}

    private void Update() 
    {
		gameObject.transform.position = TutorialManager.getNextSpawnPoint();
		bubble_test.transform.position = gameObject.transform.position + new Vector3(3.33f, -3.6f, 0f);
    }
}
