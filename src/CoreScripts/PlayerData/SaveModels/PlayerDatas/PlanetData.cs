/*
 * Saved number of letters currently on one planet.
 */
namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlanetData
    {
        public double Mails;
    }
}
