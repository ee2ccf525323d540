/*
 * Wraps the saved progress model and exposes rocket class data, the creature collection,
 * improvement levels and passed tutorial scenarios, reading and changing that model in place. The
 * constructor builds a path-data wrapper and a creature-collection wrapper over parts of the same
 * model. While either shuttle flag on the path data is still false, it also routes the
 * collection's new-hero event into the path data's handler. Improvement purchases raise
 * ImprovementIsBoughtEvent after the level has changed. Dispose releases the collection and drops
 * the model reference, so no member can be used afterwards.
 */
using System;
using System.Linq;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game.Enums;
using Tutorial.Enums;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas
{
    public class PlayerProgressDataWrapper : IDisposable
    {
        private PlayerProgressData playerProgressData;

        private CreatureCollectionWrapper creatureCollection;

        public UserPathDataWrapper UsersPathData;

        public PlayerProgressDataWrapper(PlayerProgressData playerProgressData)
        {
            this.playerProgressData = playerProgressData;

            this.UsersPathData = new UserPathDataWrapper(playerProgressData.UserPathData);
            this.creatureCollection = new CreatureCollectionWrapper(playerProgressData.CreatureCollectionList);

            // Так как CaревоZ 3 и CaревоZ 5 у Игрока могло бы и уже быть при запуске игры
            if (this.UsersPathData.DidPlayerGetTheShuttleOf3ThLevel == false
                || this.UsersPathData.DidPlayerGetTheShuttleOf5ThLevel == false)
            {
                // The subscription is made only here, at construction. When both flags are already
                // true no link is made, so later hero openings do not reach the path data through
                // this wrapper.
                this.creatureCollection.NewHeroOpenedEvent += this.UsersPathData.ShuttleWasOpenedHandler;
            }
        }

        public event Action<TypeImprovement> ImprovementIsBoughtEvent;

        public RocketClassData GetRocketClassData(int idClass)
        {
            // Pads the list with default entries so that idClass becomes a valid index. Example:
            // Count 2 and idClass 4 give need = 4 - 1 = 3, so the list grows to 5 and element 4 is
            // returned. An index already in range adds nothing.
            if (this.playerProgressData.RocketClassDatas.Count - 1 < idClass)
            {
                int need = idClass - (this.playerProgressData.RocketClassDatas.Count - 1);
                for (int i = 0; i < need; i++)
                    this.playerProgressData.RocketClassDatas.Add(new RocketClassData());
            }

            return this.playerProgressData.RocketClassDatas[idClass];
        }

        #region CreatureCollection

        public CreatureCollectionWrapper CreatureCollection { get { return this.creatureCollection; } }

        /// <summary>
        /// Each read pre-increments the stored counter, so reading the property twice yields two
        /// different ids. A counter at 0 hands out 1 first.
        /// </summary>
        public uint GetNextUniqIndexCreature { get { return ++this.playerProgressData.NewIndexCreature; } }

        #endregion

        #region Improvements

        public int GetLevelOfImprovement(TypeImprovement typeImprovement)
        {
            ImprovementData improvementData = this.playerProgressData.Improvements.FirstOrDefault(x => x.Type == typeImprovement);

            // A type with no stored entry reports level 0.
            return improvementData?.Level ?? 0;
        }

        public void BuyImprovement(TypeImprovement typeImprovement)
        {
            ImprovementData improvementData = this.playerProgressData.Improvements.FirstOrDefault(x => x.Type == typeImprovement);
            if (improvementData == null)
            {
                improvementData = new ImprovementData(typeImprovement);
                this.playerProgressData.Improvements.Add(improvementData);
            }

            // The first purchase jumps straight from 0 to level 5 and every later purchase adds 1,
            // so successive buys give 5, 6, 7.
            if (improvementData.Level == 0)
                improvementData.Level = 5;
            else
                improvementData.Level++;

            this.ImprovementIsBoughtEvent?.Invoke(typeImprovement);
        }

        #endregion

        #region PassedTutorial

        public bool IsTypeTutorialScenarioPassed(TypeTutorialScenario scenario)
        {
            return this.playerProgressData.PassedTutorialScenarios.Contains(scenario);
        }

        public void SetTypeTutorialScenarioAsPass(TypeTutorialScenario scenario)
        {
            this.playerProgressData.PassedTutorialScenarios.Add(scenario);
        }

        public int GetCountPassedTutorialScenarios()
        {
            return this.playerProgressData.PassedTutorialScenarios.Count;
        }
        #endregion

        #region Others

        public void Dispose()
        {
            this.creatureCollection.Dispose();
            this.creatureCollection = null;
            this.playerProgressData = null;
        }

        #endregion
    }
}
