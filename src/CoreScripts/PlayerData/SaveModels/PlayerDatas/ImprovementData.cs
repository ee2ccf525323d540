/*
 * Saved level of one improvement type; a new entry starts at level zero.
 */
using Game.Enums;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class ImprovementData
    {
        public TypeImprovement Type;
        public int Level;

        public ImprovementData(TypeImprovement type)
        {
            this.Type = type;
        }
    }
}
