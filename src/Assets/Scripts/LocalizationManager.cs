// The game's texts in the language the phone plugin reports (see TextDatabase).
public static class LocalizationManager
{
	public static string Version { get { return TextDatabase.GetInstance().GetText("Version"); } }
	public static string EarnedExtraLife { get { return TextDatabase.GetInstance().GetText("EarnedExtraLife"); } }
	public static string ContinueRevive { get { return TextDatabase.GetInstance().GetText("ContinueRevive"); } }
	public static string ContinueAllRevive { get { return TextDatabase.GetInstance().GetText("ContinueAllRevive"); } }
	public static string Phase { get { return TextDatabase.GetInstance().GetText("Phase"); } }
}
