/*
 * Declares two tabs, Welcome and ShareSettings, with fixed integer values 0 and 1.
 */
namespace TalroDor
{
    public enum VSTab
    {
        Welcome = 0,
        ShareSettings = 1
    }
}
