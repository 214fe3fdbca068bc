using UnityEngine;

// Purchases go through the phone plugin (UnityHelper); what it grants is saved in EncryptedPlayerPrefs.
public static class Purchaser
{
	private const string BOUGHT_GAME = "AchievementID";
	private const int BOUGHT_GAME_VALUE = 1337;
	private const string REMOVE_AD = "RemoveAD";
	private const string REVIVE_ALL = "ReviveAll";

	public static bool hasBoughtGame()
	{
		return EncryptedPlayerPrefs.GetInt(BOUGHT_GAME, 0) == BOUGHT_GAME_VALUE;
	}

	public static bool hasRemoveAD()
	{
		return EncryptedPlayerPrefs.GetInt(REMOVE_AD, 0) == 1;
	}

	public static bool hasReviveAll()
	{
		return EncryptedPlayerPrefs.GetInt(REVIVE_ALL, 0) == 1;
	}

	public static void SetHasRemoveAD(bool value)
	{
		EncryptedPlayerPrefs.SetInt(REMOVE_AD, value ? 1 : 0);
	}

	public static void SethasReviveAll(bool value)
	{
		EncryptedPlayerPrefs.SetInt(REVIVE_ALL, value ? 1 : 0);
	}

	public static void RemoveAds()
	{
		EventManager.Instance.TriggerEvent(new GameEventType.RemoveAdsTapped());
		UnityHelper.Unity_Billing(AlvaraConstant.StoreCoin_pack_RemoveAD);
	}

	public static void Restore()
	{
		UnityHelper.Unity_Restore();
	}

	// The plugin billed (or restored) the remove-ads pack.
	public static void GrantItem(bool restored)
	{
		EncryptedPlayerPrefs.SetInt(BOUGHT_GAME, BOUGHT_GAME_VALUE);
		SetHasRemoveAD(true);
		if (!restored)
		{
			EventManager.Instance.TriggerEvent(new GameEventType.PurchaseSuccessful());
		}
	}

	public static void PurcahseFailed()
	{
		AdManager._Instantiate.FailedMoneyReward();
	}

	// The plugin's answer to a CD key; the caller saves what a good key grants.
	public static void GrantIsCunvertSucc(bool success)
	{
		LoadingScreenDialogDismiss();
		Debug.Log("[Purchaser] CD key " + (success ? "accepted" : "refused"));
	}

	public static void LoadingScreenDialogWith()
	{
		SocialManager.StartActivityIndicator();
	}

	public static void LoadingScreenDialogDismiss()
	{
		SocialManager.StopActivityIndicator();
	}
}
