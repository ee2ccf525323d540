/*
 * Defines two thin wrappers over save models: one for session and purchase counters, and one for a
 * list of timers with a saved time. Members read and write the models directly, with no events or
 * validation. Dispose on either wrapper drops its model reference, so any later member access
 * throws.
 */
using System;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas
{
    public class PlayerStatisticDataWrapper : IDisposable
    {
        private PlayerStatisticData playerStatisticData;

        public PlayerStatisticDataWrapper(PlayerStatisticData playerStatisticData)
        {
            this.playerStatisticData = playerStatisticData;
        }

        public void NewSession()
        {
            this.playerStatisticData.Session++;
        }

        public int GetNowSession => this.playerStatisticData.Session;

        public ulong NumberOfQuickHeroPurchases
        {
            get { return this.playerStatisticData.NumberOfQuickHeroPurchases; }
            set { this.playerStatisticData.NumberOfQuickHeroPurchases = value; }
        }

        public ulong NumberOfStoreCoinPurchases
        {
            get { return this.playerStatisticData.NumberOfStoreCoinPurchases; }
            set { this.playerStatisticData.NumberOfStoreCoinPurchases = value; }
        }

        public ulong NumberOfStoreDiamondPurchases
        {
            get { return this.playerStatisticData.NumberOfStoreDiamondPurchases; }
            set { this.playerStatisticData.NumberOfStoreDiamondPurchases = value; }
        }

        /// <summary>
        /// Read-only here; the counter grows only through AddNumberOfHandMerges.
        /// </summary>
        public ulong NumberOfHandMerges { get{ return this.playerStatisticData.NumberOfHandMerges;} }
       
        public bool HasSeenDiscordPopup
        {
            get { return this.playerStatisticData.HasSeenDiscordPopup; }
            set { this.playerStatisticData.HasSeenDiscordPopup = value; }
        }


        public void AddNumberOfHandMerges()
        {
            this.playerStatisticData.NumberOfHandMerges++;
        }

        public void Dispose()
        {
            this.playerStatisticData = null;
        }
    }
}

public class PlayerTimersDataWrapper : IDisposable
{
    private PlayerTimersData playerTimersData;

    public PlayerTimersDataWrapper(PlayerTimersData playerTimersData)
    {
        this.playerTimersData = playerTimersData;
        // Creating the list when the loaded model has none lets every other member use Timers
        // without null checks.
        if (this.playerTimersData.Timers == null)
            this.playerTimersData.Timers = new System.Collections.Generic.List<TimerObject>(10);

        // A positive SaveTime seeds NewSaveTime, which is the field that the SaveTime property
        // reads and writes. Example: a loaded SaveTime of 1200 sets NewSaveTime to 1200, while a
        // SaveTime of 0 leaves NewSaveTime as loaded.
        if (playerTimersData.SaveTime > 0)
        {
            playerTimersData.NewSaveTime = playerTimersData.SaveTime;
        }
    }

    public int GetCountOfTimers { get { return this.playerTimersData.Timers.Count; } }

    public TimerObject GetTimer(int index)
    {
        // Indices past the end give null; callers must not pass negative values.
        if (index >= this.playerTimersData.Timers.Count)
            return null;

        return this.playerTimersData.Timers[index];
    }

    public TimerObject GetTimer(Dordevel.Time_Management.Core.TypeTimer typeTimer)
    {
        TimerObject result = null;

        // Returns the first timer of that type, or null when none exists. Later timers of the same
        // type cannot be reached through this overload.
        for (int i = 0; i < this.playerTimersData.Timers.Count; i++)
        {
            if (this.playerTimersData.Timers[i].TypeTimer != typeTimer)
                continue;

            result = this.playerTimersData.Timers[i];
            break;
        }

        return result;
    }

    public void AddTimer(TimerObject timer)
    {
        this.playerTimersData.Timers.Add(timer);
    }

    public void RemoveTimer(TimerObject timer)
    {
        // Removes the first equal entry; a timer not in the list leaves the list unchanged.
        this.playerTimersData.Timers.Remove(timer);
    }

    public TimerObject[] GetAllTimer()
    {
        // Returns a copy, so callers can add or remove timers while iterating over the result.
        return this.playerTimersData.Timers.ToArray();
    }

    public double SaveTime
    {
        get { return this.playerTimersData.NewSaveTime; }
        set { this.playerTimersData.NewSaveTime = value; }
    }

    public void Dispose()
    {
        this.playerTimersData = null;
    }
}
