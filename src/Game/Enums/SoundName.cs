/*
 * Sound names; SoundController loads the Resources clip whose path equals the name.
 */
namespace Game.Enums
{
    public enum SoundName
    {
        None,
        NewShip
    }
}
