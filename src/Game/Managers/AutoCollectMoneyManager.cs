/*
 * Estimates mail gathered in the money box while the player was away, summing a per-shuttle rate
 * over party places 0 to 9 and treating autopilot-covered places differently.
 */
namespace Game.Managers
{
    public class AutoCollectMoneyManager
    {
        public bool IsMoneyBoxAvailable { get { return true; } }

        public double CountMoneyInMoneyBox(double savedSyncTime, double timeOfAbsenceInSec)
        {
            var maxTimeMoneyBoxCount = 60 * 60;
            // Absence is capped at one hour: 5000 seconds away gives remTime 3600, while 1200
            // seconds stays 1200.
            var isTimeMoneyBoxCountMax = (maxTimeMoneyBoxCount - timeOfAbsenceInSec) <= 0;
            var remTime = isTimeMoneyBoxCountMax ? maxTimeMoneyBoxCount : timeOfAbsenceInSec;

            var levelOfAutopilot = CoreScripts.PlayerData.PlayerData.DataProgress.GetLevelOfImprovement(Game.Enums.TypeImprovement.Autopilot);
            double totalMails = 0;

            for (var idParty = 0; idParty < 10; idParty++)
            {
                var dataShuttle = CoreScripts.PlayerData.PlayerData.DataSpace.GetShuttleUnitDataFromPartyPlace(idParty);
                if (dataShuttle == null) continue;

                var reward = CoreScripts.Balance.GetReward(dataShuttle.MailsValue);
                var orbitalTime = CoreScripts.Balance.GetOrbitalSpeed(dataShuttle.GetId)/360;

                // Places up to the autopilot level earn for the whole capped absence, so level 2
                // covers places 0, 1 and 2; later places add only one reward/orbitalTime term, not
                // scaled by time.
                if (levelOfAutopilot >= idParty)
                {
                    totalMails += remTime*reward/orbitalTime;
                    continue;
                }

                totalMails += reward/orbitalTime;
            }

            return totalMails;
        }
    }
}
