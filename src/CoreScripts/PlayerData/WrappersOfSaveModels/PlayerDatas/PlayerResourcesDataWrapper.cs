/*
 * Wraps the saved resources model: tavern (shipyard) places that hold shuttle and crate units,
 * coin and diamond balances, the delivery count and the player level. Balances are worked on in
 * two SDouble fields that are copied from the model at construction and written back only by
 * RefreshSaveMoney. Changes to places, money and deliveries raise matching events, and adding a
 * unit to the tavern also asks PlayerData to save. A level-up triggered by AddDeliveries unlocks
 * one more tavern place here and one more space place through PlayerData.DataSpace.
 */
using System;
using System.Linq;
using CoreScripts.BaseScripts;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;
using CoreScripts.PlayerData.SaveModels.PlayerDatas.Other;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game.Enums;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas
{
    /// <summary>
    /// Обертка для удобного доступа и работы с ресурсами игрока
    /// </summary>
    public class PlayerResourcesDataWrapper : IDisposable
    {
        private PlayerResourcesData playerResourcesData;

        /// <summary>
        /// These are working copies of the balances, and all money methods read and write them. The
        /// save model's Money and Diamonds change only when RefreshSaveMoney copies the values
        /// back.
        /// </summary>
        private SDouble sCoins;
        private SDouble sDiamond;

        /// <summary>
        /// Created together with the wrapper and disposed with it; it is exposed only through the
        /// CoinsPerSecond property.
        /// </summary>
        private CoinsPerSecond coinsPerSecond = new CoinsPerSecond();

        #region Events

        /// <summary>
        /// Событие, срабатывающее при положительном изменении каких-либо ресурсов
        /// </summary>
        public event Action<double, TypeMoney> AddMoneyEvent;
        /// <summary>
        /// Событие, срабатывающее при отрицательном изменении каких-либо ресурсов
        /// </summary>
        public event Action<double, TypeMoney> RemoveMoneyEvent;
        /// <summary>
        /// Событие, срабатывающее при изменении каких-либо ресурсов
        /// </summary>
        public event Action<TypeMoney> ChangedMoneyValue;
        /// <summary>
        /// Событие, срабатывающее при обновлении верфи
        /// </summary>
        public event Action TavernRefreshedEvent;
        /// <summary>
        /// Событие, срабатывающее при обновлении кол-ва доставок
        /// </summary>
        public event Action NumberOfDeliveriesChangedEvent;
        /// <summary>
        /// Событие, срабатывающее при обновлении уровня игрока
        /// </summary>
        public event Action<PlayerLevelUpData> PlayerLevelUpEvent;

        #endregion

        public PlayerResourcesDataWrapper(PlayerResourcesData playerResourcesData)
        {
            this.playerResourcesData = playerResourcesData;

            this.PlanetsDataWrapper = new PlanetsDataWrapper(playerResourcesData.PlanetDatas);
            this.sCoins = playerResourcesData.Money;
            this.sDiamond = playerResourcesData.Diamonds;

            // Runs before any other member, so every tavern array slot holds a place object. Later
            // loops such as RefreshAllUnits and GetFreeTavernPlace read place fields without null
            // checks.
            this.CheckTavernPlaces();
        }

        public CoinsPerSecond CoinsPerSecond { get {return coinsPerSecond;} }

        public PlanetsDataWrapper PlanetsDataWrapper { get; }

        public int GetPlayerLevel { get {return this.playerResourcesData.LevelOfPlayer;} }
        public ulong GetNumberOfMerges { get {return this.playerResourcesData.NumberOfMerges;} }
        public ulong GetNumberOfDeliveries { get { return this.playerResourcesData.NumberOfDeliveries; } }

        #region Others_Tavern

        /// <summary>
        /// Fills empty slots with blocked places and marks the first OpenedTavernPlaces slots as
        /// bought and glowing. Example: OpenedTavernPlaces 3 with 8 slots makes indices 0 to 2
        /// bought, while existing places at 3 to 7 keep their saved state and null ones among them
        /// become blocked.
        /// </summary>
        private void CheckTavernPlaces()
        {
            int openedPlaces = this.playerResourcesData.OpenedTavernPlaces;

            for (int i = 0; i < this.playerResourcesData.TavernPlaces.Length; i++)
            {
                if (this.playerResourcesData.TavernPlaces[i] == null)
                {
                    this.playerResourcesData.TavernPlaces[i] = new TavernPlace();
                    this.playerResourcesData.TavernPlaces[i].State = TypeStateOfTavernPlace.Block;
                }

                if (i < openedPlaces)
                {
                    this.playerResourcesData.TavernPlaces[i].State = TypeStateOfTavernPlace.Bought;
                    this.playerResourcesData.TavernPlaces[i].IsGlowed = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the maximum mail value of each shuttle sitting in the tavern. Empty places
        /// and non-shuttle units such as crates are skipped, and no event is raised.
        /// </summary>
        public void RefreshAllUnits()
        {
            for (int i = 0; i < playerResourcesData.TavernPlaces.Length; i++)
            {
                var gameUnitData = playerResourcesData.TavernPlaces[i].UnitData;
                if (gameUnitData == null)
                    continue;
                
                if (gameUnitData.GetTypeGameUnit != TypeGameUnit.Shuttle)
                    continue;

                ShuttleGameUnitData shuttleGameUnitData = gameUnitData as ShuttleGameUnitData;
                shuttleGameUnitData.RefreshMaxMailValue();
            }
        }

        /// <summary>
        /// Купить свободное место в Верфи
        /// </summary>
        /// <param name="idPlace">Индекс места</param>
        /// <returns>Получилось ли купить место</returns>
        public bool TryBuyShipyardPlace(int idPlace)
        {
            // Coins are taken first, at the index-based price from Balance. The place is marked
            // bought and the event raised only if the withdrawal succeeded; otherwise nothing
            // changes.
            if (this.RemoveMoney(Balance.GetPriceOfShipyardPlace(idPlace), TypeMoney.Coin))
            {
                this.playerResourcesData.TavernPlaces[idPlace].State = TypeStateOfTavernPlace.Bought;
                this.TavernRefreshedEvent?.Invoke();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Добавить новое место в таверне. И сделать его доступным для покупок 
        /// </summary>
        /// <returns></returns>
        public bool AddNewAvailableShipyardPlace()
        {
            // Unlocks only the lowest-indexed blocked place, moving it to the priced state in
            // which TryBuyShipyardPlace can buy it. Returns false when no blocked place is left.
            for (int i = 0; i < this.playerResourcesData.TavernPlaces.Length; i++)
            {
                if (this.playerResourcesData.TavernPlaces[i].State == TypeStateOfTavernPlace.Block)
                {
                    this.playerResourcesData.TavernPlaces[i].State = TypeStateOfTavernPlace.Price;

                    this.TavernRefreshedEvent?.Invoke();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Получить данные о месте в таверне
        /// </summary>
        /// <param name="idPlace">Индекс места в таверне</param>
        /// <returns>Возвращает данные о месте или null, если места нет</returns>
        public TavernPlace GetTavernPlaceData(int idPlace)
        {
            if (idPlace >= this.playerResourcesData.TavernPlaces.Length)
                return null;

            return this.playerResourcesData.TavernPlaces[idPlace];
        }

        private int GetNumberOpenedTavernPlaces()
        {
            return this.playerResourcesData.TavernPlaces.Count(x => x != null);
        }

        /// <summary>
        /// ЕСть ли пустые места в Таверне
        /// </summary>
        /// <returns></returns>
        public bool HasEmptyPlacesAtTheTavern()
        {
            return this.GetFreeTavernPlace() != null;
        }

        /// <summary>
        /// Получить свободное место в Таверне
        /// </summary>
        /// <returns></returns>
        private TavernPlace GetFreeTavernPlace()
        {
            // Only bought places count as free, so priced and blocked places are never returned
            // even when empty. The lowest index wins.
            for (int i = 0; i < this.playerResourcesData.TavernPlaces.Length; i++)
            {
                var place = this.playerResourcesData.TavernPlaces[i];

                if (place.State != TypeStateOfTavernPlace.Bought)
                    continue;

                if (place.UnitData != null)
                    continue;

                return place;
            }

            return null;
        }

        /// <summary>
        /// Добавить новго юнита в свободное место Таверны. Если свободного места нет, то невосстребованный юнит - исчезнет
        /// </summary>
        /// <param name="levelHero"></param>
        /// <param name="index"></param>
        /// <param name="xp"></param>
        public void AddNewHeroToTavern(int levelHero, int index = -1, ulong xp = 1)
        {
            TavernPlace tavernPlace = null;
            // A valid explicit index selects that place whatever its state, replacing any unit
            // already there. A negative or too large index falls back to the first free bought
            // place.
            if (index >= 0 && index < this.playerResourcesData.TavernPlaces.Length)
                tavernPlace = this.playerResourcesData.TavernPlaces[index];
            else
                tavernPlace = this.GetFreeTavernPlace();

            // When no place is found the hero is dropped: no unit is created, no event is raised
            // and nothing is saved.
            if (tavernPlace == null)
                return;

            // Reading GetNextUniqIndexCreature advances the progress counter, so each new unit
            // gets a fresh id. The max mail value is computed before the place is updated and the
            // event is raised.
            var shuttle = new ShuttleGameUnitData(levelHero, PlayerData.DataProgress.GetNextUniqIndexCreature);
            shuttle.RefreshMaxMailValue();
            tavernPlace.UnitData = shuttle;

            this.TavernRefreshedEvent?.Invoke();

            // Unlike ClearPlaceAtTheTavern and SetUnitDataToTavernPlace, adding a unit saves at
            // once.
            PlayerData.Save(true);
        }

        public void AddNewCrateToTavern(int levelHero, int index = -1, ulong xp = 1)
        {
            TavernPlace tavernPlace = null;
            if (index >= 0 && index < this.playerResourcesData.TavernPlaces.Length)
                tavernPlace = this.playerResourcesData.TavernPlaces[index];
            else
                tavernPlace = this.GetFreeTavernPlace();

            if (tavernPlace == null)
                return;

            // Unlike the hero path, a crate records the given xp and the current time from
            // TimeController, and no max mail value is computed.
            var currentTime = Dordevel.Time_Management.Core.TimeController.Instance.GetCurrentTime();
            var crate = new CrateGameUnitData(levelHero, PlayerData.DataProgress.GetNextUniqIndexCreature, xp, currentTime);
            tavernPlace.UnitData = crate;

            this.TavernRefreshedEvent?.Invoke();

            PlayerData.Save(true);
        }

        public TavernPlace[] GetAllTavernPlacesWithUnits(TypeGameUnit typeGameUnit)
        {
            // Returns a new array, so callers may keep it while places change. Null places and
            // empty places are left out.
            return this.playerResourcesData.TavernPlaces.
                Where(x => x != null && x.UnitData != null && x.UnitData.GetTypeGameUnit == typeGameUnit).
                ToArray();
        }

        /// <summary>
        /// Очистить место в Таверне
        /// </summary>
        /// <param name="index"></param>
        public void ClearPlaceAtTheTavern(int index)
        {
            // Out-of-range indices and missing places are ignored without raising the event.
            if (index < 0 || index >= this.playerResourcesData.TavernPlaces.Length)
                return;

            if (this.playerResourcesData.TavernPlaces[index] == null)
                return;

            this.playerResourcesData.TavernPlaces[index].UnitData = null;

            this.TavernRefreshedEvent?.Invoke();
        }

        /// <summary>
        /// Overwrites whatever unit the place holds, and a null unitData clears it. The place's
        /// state is not checked, so a blocked or priced place can receive a unit. Returns false
        /// only for a bad index or a missing place.
        /// </summary>
        public bool SetUnitDataToTavernPlace(GameUnitData unitData, int index)
        {
            if (index < 0 || index >= this.playerResourcesData.TavernPlaces.Length)
                return false;

            if (this.playerResourcesData.TavernPlaces[index] == null)
                return false;

            this.playerResourcesData.TavernPlaces[index].UnitData = unitData;

            this.TavernRefreshedEvent?.Invoke();

            return true;
        }
        #endregion

        #region Level

        /// <summary>
        /// Добавить доставки - Таргет игроку
        /// </summary>
        /// <param name="score">Кол - во доставок</param>
        public void AddDeliveries(ulong score)
        {
            this.playerResourcesData.NumberOfDeliveries += score;

            // The target is looked up for the level before the increment. The counter resets to 0
            // instead of carrying over the surplus, so at most one level is gained per call.
            // Example: target 50, count 45 and score 10 give 55, which becomes 0 with the level
            // raised by one.
            if (this.playerResourcesData.NumberOfDeliveries >= Balance.GetTargetDeliveriesForNextLevel(playerResourcesData.LevelOfPlayer))
            {
                this.playerResourcesData.NumberOfDeliveries = 0;
                this.playerResourcesData.LevelOfPlayer++;

                var data = new PlayerLevelUpData();

                // Both unlocks are attempted on every level-up, and each flag records whether that
                // unlock succeeded. Either can fail when no blocked tavern place or no closed
                // space place is left.
                data.NewTavernPlaceAdded = this.AddNewAvailableShipyardPlace();
                data.NewArmyPlaceAdded = PlayerData.DataSpace.AddSpacePlace();

                this.PlayerLevelUpEvent?.Invoke(data);
            }

            // Raised on every call, after any level-up event.
            this.NumberOfDeliveriesChangedEvent?.Invoke();
        }

        #endregion


        #region NoAds

        public bool NoAds
        {
            get { return this.playerResourcesData.NoAds; }
            set { this.playerResourcesData.NoAds = value; }
        }

        #endregion

        #region Money

        public void AddMoney(double count, TypeMoney typeGoods, bool visual = true)
        {
            // Money types other than Diamond and Coin change no balance, yet the events below
            // still fire.
            switch (typeGoods)
            {
                case TypeMoney.Diamond:
                    this.sDiamond += count;
                    break;
                case TypeMoney.Coin:
                    this.sCoins += count;
                    this.sCoins = System.Math.Abs(this.sCoins);
                    break;
            }

            // visual controls only the add event; ChangedMoneyValue fires regardless.
            if (this.AddMoneyEvent != null && visual)
                this.AddMoneyEvent(count, typeGoods);

            this.ChangedMoneyValue?.Invoke(typeGoods);
        }

        /// <summary>
        /// Убрать игроку ресурсы
        /// </summary>
        /// <param name="count">Кол-во ресурсов для снятия</param>
        /// <param name="typeGoods">Тип ресурса для снятия</param>
        /// <param name="visual"></param>
        /// <param name="hardRemove"></param>
        /// <returns>False, если у игрока не хватает ресурса typeGoods. True, если ресурсы хватило и их получилось снять</returns>
        public bool RemoveMoney(double count, TypeMoney typeGoods, bool visual = true, bool hardRemove = false)
        {
            // A hard removal skips the balance check and always reports success. Example: with 30
            // coins, removing 40 on the normal path returns false and changes nothing, while the
            // hard path leaves 0 coins.
            if (hardRemove)
            {
                this.HardRemoveMoney(count, typeGoods, visual);

                return true;
            }

            if (this.IsEnoughMoneyForRemove(count, typeGoods) == false)
                return false;

            switch (typeGoods)
            {
                case TypeMoney.Diamond:
                    this.sDiamond -= count;
                    break;
                case TypeMoney.Coin:
                    this.sCoins -= count;
                    break;
            }

            if (this.RemoveMoneyEvent != null && visual)
                this.RemoveMoneyEvent(count, typeGoods);

            this.ChangedMoneyValue?.Invoke(typeGoods);

            return true;
        }

        /// <summary>
        /// Clamps the balance at 0 instead of refusing the removal. The remove event still reports
        /// the full requested count, not the amount actually taken.
        /// </summary>
        private void HardRemoveMoney(double count, TypeMoney typeGoods, bool visual = true)
        {
            switch (typeGoods)
            {
                case TypeMoney.Diamond:
                    this.sDiamond -= count;
                    if (this.sDiamond <= 0)
                        this.sDiamond = 0;
                    break;
                case TypeMoney.Coin:
                    this.sCoins -= count;
                    if (this.sCoins <= 0)
                        this.sCoins = 0;
                    break;
            }

            if (this.RemoveMoneyEvent != null && visual)
                this.RemoveMoneyEvent(count, typeGoods);

            this.ChangedMoneyValue?.Invoke(typeGoods);
        }

        public bool IsEnoughMoneyForRemove(double count, TypeMoney typeGoods)
        {
            switch (typeGoods)
            {
                case TypeMoney.Diamond:
                    return this.sDiamond >= count;
                case TypeMoney.Coin:
                    return this.sCoins >= count;
            }

            // Any other money type is never treated as affordable.
            return false;
        }

        public double Coins { get { return this.sCoins; } }

        /// <summary>
        /// The cast through double truncates toward zero, so a stored 12.7 reads as 12.
        /// </summary>
        public ulong Diamonds { get { return (ulong)(double)this.sDiamond; } }

        /// <summary>
        /// Balance changes reach the save model only through this method. Diamonds are truncated to
        /// a whole number the same way as in the Diamonds property.
        /// </summary>
        public void RefreshSaveMoney()
        {
            this.playerResourcesData.Diamonds = (ulong)(double)this.sDiamond;
            this.playerResourcesData.Money = this.sCoins;
        }
        #endregion

        #region Others

        /// <summary>
        /// Removes every subscriber from all six events and disposes the per-second counter. The
        /// wrapper cannot be used afterwards because its model and balances are null.
        /// </summary>
        public void Dispose()
        {
            this.AddMoneyEvent = null;
            this.RemoveMoneyEvent = null;
            this.TavernRefreshedEvent = null;
            this.ChangedMoneyValue = null;
            this.NumberOfDeliveriesChangedEvent = null;
            this.PlayerLevelUpEvent = null;

            this.coinsPerSecond.Dispose();
            this.coinsPerSecond = null;

            this.sCoins = null;
            this.sDiamond = null;
            this.playerResourcesData = null;
        }

        #endregion
    }
}
