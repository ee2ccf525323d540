/*
 * Unit busy state: free, working (leaves space after one delivery) or on autopilot.
 */
namespace Game.Enums
{
    public enum TypeGameUnitStates
    {
        Free,
        Working,
        Autopilot
    }
}
