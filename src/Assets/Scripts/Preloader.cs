using UnityEngine;
using UnityEngine.SceneManagement;

// Loads the game's scene when the phone plugin says so (UnityHelper.Unity_LoadScene).
public class Preloader : MonoBehaviour
{
	public static Preloader _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public void LoadScene()
	{
		SceneManager.LoadScene("Main");
	}
}
