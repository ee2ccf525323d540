/*
 * Wraps the saved space model: a fixed array of shuttle slots, of which only the first
 * OpenedSpacePlaces are in use, plus the current location id. At construction, space slots are
 * repointed to the matching shuttle objects stored in the tavern, so both sides refer to one
 * shared instance. Adding and removing shuttles, opening slots and changing location raise events,
 * and location changes are also forwarded to Analitics.LocationWasOpened. Slot searches stop at
 * the opened count, while GetAllShuttlesOfClass scans the whole array.
 */
using System;
using System.Linq;
using AnaliticsScripts;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;
using Game.Enums;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas
{
    /// <summary>
    /// Обертка для удобного доступа и работы с Космосом игрока
    /// </summary>
    public class PlayerSpaceDataWrapper : IDisposable
    {
        private PlayerSpaceData spaceData;

        #region Events

        /// <summary>
        /// Событие, срабатывающее при неудачном добавлении корабля в Наборт
        /// </summary>
        public event Action AddingShuttleFailed;
        /// <summary>
        /// Событие, срабатывающее при изменении локации игрока
        /// </summary>
        public event Action LocationChangedEvent;
        /// <summary>
        /// Событие, срабатывающее при удаление или добавлении корабля игроку
        /// </summary>
        public event Action ChangedSpacePlacesEvent;

        /// <summary>
        /// Событие, удалении корабля игроку
        /// </summary>
        public event Action<ShuttleGameUnitData> RemovedShuttle;

        #endregion

        public PlayerSpaceDataWrapper(PlayerSpaceData spaceData, PlayerResourcesData playerResourcesData)
        {
            this.spaceData = spaceData;

            this.SynchronizeReferences(playerResourcesData);
            
            this.LocationChangedEvent += Analitics.LocationWasOpened;
        }

        /// <summary>
        /// Обновить ссылки на корабли в таверне и в космосе
        /// </summary>
        /// <param name="playerResourcesData">Ресурсы игрока</param>
        private void SynchronizeReferences(PlayerResourcesData playerResourcesData)
        {
            // Matches shuttles by unique id and replaces the loaded space copy with the tavern
            // instance; slots with no tavern match keep their loaded object. Each tavern shuttle's
            // max mail value is refreshed once per non-null space slot, so nothing is refreshed
            // here when the space is empty.
            for (int i = 0; i < this.spaceData.Places.Length; i++)
            {
                if (this.spaceData.Places[i] == null)
                    continue;

                for (int j = 0; j < playerResourcesData.TavernPlaces.Length; j++)
                {
                    if (playerResourcesData.TavernPlaces[j] == null || playerResourcesData.TavernPlaces[j].UnitData == null)
                        continue;

                    var shuttleData = playerResourcesData.TavernPlaces[j].UnitData as ShuttleGameUnitData;
                    shuttleData?.RefreshMaxMailValue();

                    if (shuttleData != null)
                    {
                        if (shuttleData.GetUniqId == this.spaceData.Places[i].GetUniqId)
                        {
                            this.spaceData.Places[i] = shuttleData;
                        }
                    }
                }
            }
        }

        public bool IsThereAFreePlaceInTheSpace
        {
            get
            {
                var result = false;

                for (int i = 0; i < this.spaceData.Places.Length; i++)
                {
                    // Slots at or past the opened count are never considered, so with 0 opened
                    // slots the result is false even if the array has room.
                    if (i == this.GetNumberOfAvailableSpacePlaces)
                        break;

                    if (this.GetShuttleUnitDataFromPartyPlace(i) == null)
                    {
                        result = true;

                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Добавить корабль игроку
        /// </summary>
        /// <param name="shuttleData"></param>
        public void AddShuttleToSpace(ShuttleGameUnitData shuttleData)
        {
            for (int i = 0; i < this.spaceData.Places.Length; i++)
            {
                if (i == this.GetNumberOfAvailableSpacePlaces)
                    break;

                // Fills the lowest empty opened slot. When all are taken, nothing changes and no
                // event fires; this method does not raise AddingShuttleFailed.
                if (this.spaceData.Places[i] != null)
                    continue;

                this.spaceData.Places[i] = shuttleData;
                this.ChangedSpacePlacesEvent?.Invoke();

                break;
            }
        }

        /// <summary>
        /// Убрать корабль у игрока
        /// </summary>
        /// <param name="shuttleData"></param>
        public void RemoveShuttleFromSpace(ShuttleGameUnitData shuttleData)
        {
            for (int i = 0; i < this.spaceData.Places.Length; i++)
            {
                if (i == this.GetNumberOfAvailableSpacePlaces)
                    break;

                // The match uses != against the passed object rather than the unique id. Only the
                // first match within the opened slots is cleared, and ChangedSpacePlacesEvent
                // fires before RemovedShuttle.
                if (this.spaceData.Places[i] != shuttleData)
                    continue;

                this.spaceData.Places[i] = null;
                this.ChangedSpacePlacesEvent?.Invoke();

                this.RemovedShuttle?.Invoke(shuttleData);

                break;
            }
        }

        /// <summary>
        /// Получить данные о корабле игрока
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ShuttleGameUnitData GetShuttleUnitDataFromPartyPlace(int id)
        {
            // Callers must pass an index inside the array; any such index is read, including ones
            // beyond the opened count.
            return this.spaceData.Places[id];
        }

        public ShuttleGameUnitData[] GetAllShuttlesOfClass(int idClass)
        {
            // Scans every slot, including those beyond the opened count.
            return this.spaceData.Places.Where(x => x != null && x.ShuttleClass == idClass).ToArray();
        }

        #region Location

        public void GoToNextLocation()
        {
            // The location id advances only while it is below 2, so it stops at 2 after at most
            // two moves from 0. Each move adds a planet through the resources wrapper before
            // LocationChangedEvent fires, and at 2 the call does nothing.
            if (this.spaceData.ActualIdLocation < 2)
            {
                this.spaceData.ActualIdLocation++;
                PlayerData.DataResources.PlanetsDataWrapper.AddNewPlanet();
                
                this.LocationChangedEvent?.Invoke();
            }
        }

        public void FailToAddShuttle()
        {
            this.AddingShuttleFailed?.Invoke();
        }

        public uint GetIdActualLocation { get { return this.spaceData.ActualIdLocation; } }

        #endregion

        #region Places

        public int GetNumberOfBusyPlaces
        {
            get
            {
                int result = 0;

                for (int i = 0; i < this.spaceData.Places.Length; i++)
                {
                    // Counts only occupied slots among the opened ones.
                    if (i == this.GetNumberOfAvailableSpacePlaces)
                        break;

                    if (this.GetShuttleUnitDataFromPartyPlace(i) != null)
                        result++;
                }

                return result;
            }
        }

        public int GetNumberOfAvailableSpacePlaces { get { return this.spaceData.OpenedSpacePlaces; } }

        /// <summary>
        /// Добавить игроку место в космосе
        /// </summary>
        /// <returns></returns>
        public bool AddSpacePlace()
        {
            // Opened slots never exceed the array length. At the limit this returns false without
            // raising the event, and AddDeliveries records that result as no new space place.
            if (this.spaceData.OpenedSpacePlaces >= this.spaceData.Places.Length)
                return false;

            this.spaceData.OpenedSpacePlaces++;

            this.ChangedSpacePlacesEvent?.Invoke();

            return true;
        }
        #endregion

        #region Others

        public void Dispose()
        {
            // Clearing LocationChangedEvent also drops the Analitics subscription added in the
            // constructor.
            this.LocationChangedEvent = null;
            this.ChangedSpacePlacesEvent = null;
        }

        #endregion
    }
}
