/*
 * Tavern slot state: blocked, for sale, or bought.
 */
namespace Game.Enums
{
    public enum TypeStateOfTavernPlace
    {
        Block,
        Price,
        Bought
    }
}
