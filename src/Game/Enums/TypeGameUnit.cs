/*
 * Kind of a saved unit: a shuttle or a box.
 */
namespace Game.Enums
{
    public enum TypeGameUnit
    {
        Shuttle,
        Box
    }
}
