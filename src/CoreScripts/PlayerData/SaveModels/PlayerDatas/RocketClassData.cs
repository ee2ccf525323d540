/*
 * Per-class upgrade level; it is the exponent applied to the class upgrade rate for shuttle load.
 */
namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class RocketClassData
    {
        public int LevelOfMaxMailValues;
    }
}
