using UnityEngine;

// The one T in the scene, found on first use (and again once a new scene replaced it).
public class GenericSingleton<T> : MonoBehaviour where T : Component
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}
}
