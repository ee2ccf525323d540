/*
 * Kinds of player timers; BoxTimer is the only one.
 */
namespace Dordevel.Time_Management.Core
{
    public enum TypeTimer
    {
        BoxTimer
    }
}
