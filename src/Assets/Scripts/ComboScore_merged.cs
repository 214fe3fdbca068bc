/*
 * Finds the player and the DoubleJumpText label, then deactivates its own object in Start; its
 * event handlers, Update and updateCombo have empty bodies.
 */
using UnityEngine;
using TMPro;

public class ComboScore : MonoBehaviour 
{
	GameObject player;
	TextMeshProUGUI bonusJumpText;
	
	private float bjAlpha;

	private float alpha;
	
	void Start () 
	{
		// Start keeps running after the object is deactivated, so the lookups below still happen.
		gameObject.SetActive(false);
		player = GameObject.Find ("Player");
		alpha = 1;
		bonusJumpText = GameObject.Find("DoubleJumpText").GetComponent<TextMeshProUGUI>();
	}

	private void callback()
	{

	}

	private void OnJumpStarted(GameEventType.JumpStarted e)
	{
	}

	private void OnFinishedCombo(GameEventType.FinishedComboEvent e)
	{
	}
	
	private void OnIncreasedCombo (GameEventType.AddedComboEvent e)
	{
	}

	void Update () 
	{
	}

	void updateCombo(int combo)
	{
	}
}
