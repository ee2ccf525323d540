/*
 * One entry of the ship collection: an id and a purchase count.
 */
namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class CreatureCollectionItem
    {
        public int Id;
        public int TimesPurchased;
    }
}
