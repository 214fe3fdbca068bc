/// <summary>
/// Names four ways to share, each pinned to an integer from 0 to 3.
/// </summary>
public enum ShareType
{
    Native = 0,
    Facebook = 1,
    Twitter = 2,
    Whatsapp = 3
}
