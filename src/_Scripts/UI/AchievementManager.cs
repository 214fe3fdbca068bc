/*
 * Subscribes to new-achievement events on Start; the handler itself takes no action.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager : MonoBehaviour 
{

	void Start () 
	{
		EventManager.Instance.AddListener<GameEventType.NewAchievementEarned>(OnNewAchievementEarned);
	}

	void OnNewAchievementEarned(GameEventType.NewAchievementEarned e)
	{
	}

	void Update () 
	{
	
	}
}
