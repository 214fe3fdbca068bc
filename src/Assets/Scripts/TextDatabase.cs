using System.Collections.Generic;

// Text tables per language, named as UnityHelper.Current_LanguageType reports it; English when it has none.
public class TextDatabase
{
	private static TextDatabase instance;
	private Dictionary<string, Dictionary<string, string>> tables;

	public static TextDatabase GetInstance()
	{
		if (instance == null)
		{
			instance = new TextDatabase();
		}
		return instance;
	}

	public void Init()
	{
		Dictionary<string, string> english = new Dictionary<string, string>
		{
			{ "Version", "Version" },
			{ "EarnedExtraLife", "Revive for free!" },
			{ "ContinueRevive", "Revive once" },
			{ "ContinueAllRevive", "Revive every time" },
			{ "Phase", "Phase" },
		};
		Dictionary<string, string> chinese = new Dictionary<string, string>
		{
			{ "Version", "版本" },
			{ "EarnedExtraLife", "免费复活！" },
			{ "ContinueRevive", "复活一次" },
			{ "ContinueAllRevive", "无限复活" },
			{ "Phase", "阶段" },
		};
		tables = new Dictionary<string, Dictionary<string, string>>
		{
			{ "English", english },
			{ "Chinese", chinese },
			{ "cn", chinese },
		};
	}

	public string GetText(string key)
	{
		Dictionary<string, string> table;
		if (!tables.TryGetValue(UnityHelper.Current_LanguageType, out table))
		{
			table = tables["English"];
		}
		return table[key];
	}
}
