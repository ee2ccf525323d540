/*
 * Progress section of the save: user path flags, the opened ship collection, per-class rocket
 * upgrades, improvements, passed tutorial scenarios and a counter for new creature indices. All
 * lists start empty.
 */
using System.Collections.Generic;
using Tutorial.Enums;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlayerProgressData
    {
        public UserPathData UserPathData = new UserPathData();
        public List<CreatureCollectionItem> CreatureCollectionList = new List<CreatureCollectionItem>();
        public List<RocketClassData> RocketClassDatas = new List<RocketClassData>();
        public List<ImprovementData> Improvements = new List<ImprovementData>();
        public List<TypeTutorialScenario> PassedTutorialScenarios = new List<TypeTutorialScenario>();
        public uint NewIndexCreature;
    }
}
