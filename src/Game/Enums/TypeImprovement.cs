/*
 * Improvement kinds; Autopilot is the only one.
 */
namespace Game.Enums
{
    public enum TypeImprovement
    {
        Autopilot
    }
}
