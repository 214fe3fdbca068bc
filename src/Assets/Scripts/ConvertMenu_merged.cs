/*
 * Panel for entering a redemption code: ContinuePressed hides it and passes the typed text to
 * UnityHelper, and a ConvertCode event shows it again and stops the activity indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertMenu : MonoBehaviour 
{
	public InputField mInputField;
	void Start () 
	{
		
	}
	
	void Awake()
	{
		// The listener is added before the panel is deactivated, so the event can still show it.
		EventManager.Instance.AddListener<GameEventType.ConvertCode>(OnConvertCode);
		gameObject.SetActive(false);
	}
	
	private void OnConvertCode(GameEventType.ConvertCode e)
	{
		gameObject.EnableWithAnimation(false, 1.0f);
		SocialManager.StopActivityIndicator();
	}
	
	public void ContinuePressed()
	{
		Debug.Log ("开始兑换");
		gameObject.DisableWithAnimation();
		UnityHelper.Unity_ConvertCode(mInputField.text);
		
	}
	
	public void CloseContinue()
	{
		gameObject.SetActive(false);
		Purchaser.LoadingScreenDialogDismiss();
	}
	
	void Update () 
	{
		
	}
}
