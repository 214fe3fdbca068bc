/*
 * Eases a white UI image's alpha toward a target value. Handlers registered in Awake raise the
 * target to 1 when a death allows revival, and drop it back to 0.57 after an extra life or a
 * rewarded video. Update then closes part of the remaining gap on each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class vignetteAlphaLogic : MonoBehaviour
{
	public Image image;

 //defaulting opacity to .57 to work well with any victory screens that might be experimented with.
    private const float NORMAL_ALPHA = 0.57f;
    private float targetAlpha = NORMAL_ALPHA;
	private float currentAlpha = NORMAL_ALPHA;

 void Start()
 {
  targetAlpha = NORMAL_ALPHA;
  currentAlpha = NORMAL_ALPHA;
  image.color = new Color(1, 1, 1, NORMAL_ALPHA);
 }

    private void Awake()
	{
       EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
       EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
        EventManager.Instance.AddListener<GameEventType.VideoSuccess>(OnRewardVideoSuccess);
    }

      private void OnRewardVideoSuccess(GameEventType.VideoSuccess e)
      {
           targetAlpha = NORMAL_ALPHA;
      }

      private void OnEarnedExtraLife(GameEventType.EarnedExtraLife e)
      {
      		targetAlpha = NORMAL_ALPHA;
      }

      private void OnPlayerDied(GameEventType.PlayerDiedEvent e)
      {
      	if(e.possibleRevival)
      	{
       		targetAlpha = 1f;
       	}
       }

 // Update is called once per frame
 void Update()
 {
    if( Mathf.Abs( currentAlpha - targetAlpha ) > 0.025f )
    {
       // Each frame closes 1% of the remaining gap without scaling by time, so the fade speed
       // depends on frame rate. For example, going from 0.57 toward 1, the first step adds 0.0043.
       // Movement stops once the alpha is within 0.025 of the target.
       currentAlpha += (targetAlpha - currentAlpha)*0.01f;
       image.color = new Color(1, 1, 1, currentAlpha);
    }
 }
}
