/*
 * Exposes the saved user path flags read-only and sets them through two methods, each of which
 * raises UserPathStateChangedEvent after changing a flag. Changes are written directly into the
 * UserPathData instance passed to the constructor.
 */
using System;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other
{
    /// <summary>
    /// Этапы пути игрока, которые открывают новые элементы интерфейса
    /// </summary>
    public class UserPathDataWrapper
    {
        private UserPathData userPathData;

        /// <summary>
        /// Событие, срабатывающее при прохождении игроком нового этапа
        /// </summary>
        public event Action UserPathStateChangedEvent;

        public UserPathDataWrapper(UserPathData userPathData)
        {
            this.userPathData = userPathData;
        }

        public bool DidPlayerGetTheShuttleOf3ThLevel => this.userPathData.DidPlayerGetTheShuttleOf3ThLevel;

        public bool DidPlayerGetTheShuttleOf5ThLevel => this.userPathData.DidPlayerGetTheShuttleOf5ThLevel;

        public bool IsFirstSendingToSpaceComplete => this.userPathData.IsFirstSendingToSpaceComplite;

        public void ShuttleWasOpenedHandler(int id)
        {
            // Id 2 sets the third-level flag and id 4 the fifth-level flag; any other id leaves
            // the data unchanged and raises nothing.
            if (id == 2)
                this.userPathData.DidPlayerGetTheShuttleOf3ThLevel = true;
            else if (id == 4)
                this.userPathData.DidPlayerGetTheShuttleOf5ThLevel = true;
            else
                return;

            // Fires even when the flag was already true, so a repeated id 2 or 4 raises the event
            // again.
            this.UserPathStateChangedEvent?.Invoke();
        }

        public void FirstSendingToSpaceIsComplete()
        {
            // Sets the flag and raises the event on every call, not only the first.
            this.userPathData.IsFirstSendingToSpaceComplite = true;
            this.UserPathStateChangedEvent?.Invoke();
        }
    }
}
