/// <summary>
/// Three share-button display states, pinned to the integers 0 to 2.
/// </summary>
public enum ButtonShareState
{
    isClosed = 0,
    isIcon = 1,
    isShareWindows = 2
};
