/*
 * Kinds of popup window in the game scene.
 */
namespace UI.Popups.Enums
{
    public enum TypePopup
    {
        StartCollect,
        NewHeroPopup,
        StorePopup,
        DiscordPopup,
        NewLocation,
        NoSpace,
        PlayerLevelUp,
        Upgrades,
        Pilots
    }
}
