using System;
using UnityEngine;

namespace Dordevel.Time_Management.Core
{
    /// <summary>
    /// Синхронизированное время. Сервера времени у игры нет: время этой машины берется один раз,
    /// дальше оно идет по часам движка
    /// </summary>
    public static class TimeSynchronizer
    {
        private static double syncTime;
        private static float engineTimeOfSync;

        public static event Action TimeSynchronizedEvent;

        public static bool IsTimeSynchronized { get; private set; }

        public static double GetSyncTime => syncTime + (Time.time - engineTimeOfSync);

        public static void Synchronize()
        {
            SetSyncTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000d);
            IsTimeSynchronized = true;

            TimeSynchronizedEvent?.Invoke();
            TimeSynchronizedEvent = null;
        }

        public static void SetSyncTime(double time)
        {
            syncTime = time;
            engineTimeOfSync = Time.time;
        }
    }
}
