/// <summary>
/// Supported International Language List - Internal
/// </summary>
public enum Internal_Language
{
    English,
    German,
    French,
    Italian,
    Spanish,
    Japanese,
    Korean,
    Russian,
    Portuguese,
    Chinese_Simplified,
    Chinese_Traditional,
    Turkish,
}
