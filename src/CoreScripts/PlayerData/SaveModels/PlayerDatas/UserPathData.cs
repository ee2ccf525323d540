/*
 * Saved user path flags: two shuttle milestones and the first sending to space.
 */
namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class UserPathData
    {
        public bool DidPlayerGetTheShuttleOf3ThLevel;
        public bool DidPlayerGetTheShuttleOf5ThLevel;
        public bool IsFirstSendingToSpaceComplite;
    }
}
