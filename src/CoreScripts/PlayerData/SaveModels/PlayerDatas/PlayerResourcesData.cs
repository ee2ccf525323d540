/*
 * Resources section of the save. A fresh instance has twelve null tavern slots, three open places,
 * player level one, zero money and diamonds, and no planets.
 */
using System.Collections.Generic;
using CoreScripts.PlayerData.SaveModels.PlayerDatas.Other;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlayerResourcesData
    {
        public TavernPlace[] TavernPlaces = new TavernPlace[12];
        public int OpenedTavernPlaces = 3;
        public double Money;
        public ulong Diamonds;
        public int LevelOfPlayer = 1;
        public ulong NumberOfMerges;
        public ulong NumberOfDeliveries;
        public bool NoAds;
        public List<PlanetData> PlanetDatas = new List<PlanetData>();
    }
}
