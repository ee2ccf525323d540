/*
 * Kinds of tutorial scenario, as reported by GetTypeTutorialScenario.
 */
namespace Tutorial.Enums
{
    public enum TypeTutorialScenario
    {
        None,
        SendToSpace,
        x2Tap,
        MergeShuttles,
        BuyShuttle,
        Upgrades,
        PlanetUpgrades
    }
}
