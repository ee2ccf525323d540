/*
 * Singleton that exposes synchronized time and creates and checks timers stored in the player's
 * timer data. Building the single instance synchronizes the clock. CreateTimer, GetTimer and
 * CheckTimers go through PlayerData.DataTimers, so they need PlayerData.Init first.
 */
using System;
using CoreScripts.PlayerData;

namespace Dordevel.Time_Management.Core
{
    /// <summary>
    /// Синхронизированное время и таймеры игрока (таймеры хранятся в данных игрока и переживают перезапуск)
    /// </summary>
    public class TimeController
    {
        public static TimeController Instance { get; } = new TimeController();

        /// <summary>
        /// Событие, срабатывающее для каждого вышедшего таймера
        /// </summary>
        public event Action<TimerObject> TimerStatusChangedEvent;

        private TimeController()
        {
            TimeSynchronizer.Synchronize();
        }

        public static void AddHandlerOnSynchronizedTime(Action handler)
        {
            // If the clock is already synchronized, the handler runs at once; otherwise it is
            // subscribed to the one-time sync event.
            if (TimeSynchronizer.IsTimeSynchronized)
            {
                handler();
                return;
            }

            TimeSynchronizer.TimeSynchronizedEvent += handler;
        }

        public double GetCurrentTime() => TimeSynchronizer.GetSyncTime;

        public void HardSetSyncTime(double time) => TimeSynchronizer.SetSyncTime(time);

        public T CreateTimer<T>(TypeTimer typeTimer, float seconds) where T : TimerObject, new()
        {
            T timer = new T { TypeTimer = typeTimer };
            // EndTime becomes the current synced time plus seconds; for example, 1000 plus 30
            // gives 1030.
            timer.Restart(this.GetCurrentTime(), seconds);
            PlayerData.DataTimers.AddTimer(timer);

            return timer;
        }

        public TimerObject GetTimer(TypeTimer typeTimer) => PlayerData.DataTimers.GetTimer(typeTimer);

        /// <summary>
        /// Сообщить о вышедших таймерах
        /// </summary>
        public void CheckTimers()
        {
            foreach (TimerObject timer in PlayerData.DataTimers.GetAllTimer())
            {
                // A done timer is not removed or restarted here, so it is reported again on every
                // later check.
                if (timer.IsDone)
                    this.TimerStatusChangedEvent?.Invoke(timer);
            }
        }
    }
}
