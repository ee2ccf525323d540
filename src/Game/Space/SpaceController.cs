/*
 * Drives the space scene. It flies saved shuttles toward the planet of their class, using a pool
 * of SpaceShuttle views. When a view calls back, the shuttle takes letters from that planet, earns
 * coins and adds one delivery. Init receives a lookup from unit data to its tavern cell, shows
 * planets up to the current location, and relaunches every shuttle already stored in space. A
 * click on the sky sets the shared shuttle speed multiplier for a fixed time, and Update resets
 * it. Working shuttles leave space after one delivery, while autopilot ones keep orbiting.
 */
using System;
using System.Collections.Generic;
using CoreScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game.Enums;
using Game.Planets;
using Game.Tavern;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Space
{
    /// <summary>
    /// Космос: корабли на орбитах планет доставляют письма. Нажатие на небо ускоряет корабли
    /// </summary>
    public class SpaceController : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Событие, срабатывающее при ускорении кораблей
        /// </summary>
        public static event Action OnSpeedUp;

        [SerializeField]
        private SpaceShuttle prefabOfShuttle;
        [SerializeField]
        private PlanetInfo[] planets;
        [SerializeField]
        private float speedUpMultiplier = 2f;
        [SerializeField]
        private float speedUpDuration = 5f;

        /// <summary>
        /// Pool of shuttle views; an inactive view counts as free for reuse, and no view is
        /// destroyed here.
        /// </summary>
        private readonly List<SpaceShuttle> shuttles = new List<SpaceShuttle>();
        /// <summary>
        /// Set in Init; Launch invokes it, so Init must run before TryAddShuttle.
        /// </summary>
        private Func<GameUnitData, TavernCell> getTavernCellByUnit;
        /// <summary>
        /// Engine time at which the current speed-up ends; Update compares against it.
        /// </summary>
        private float endTimeOfSpeedUp;

        public void Init(Func<GameUnitData, TavernCell> getTavernCellByUnit)
        {
            this.getTavernCellByUnit = getTavernCellByUnit;

            // Planet visibility is refreshed on every later location change as well as by this
            // initial call.
            PlayerData.DataSpace.LocationChangedEvent += ShowPlanets;
            ShowPlanets();

            // корабли, которые были в космосе при сохранении, летят дальше
            for (int i = 0; i < PlayerData.DataSpace.GetNumberOfAvailableSpacePlaces; i++)
            {
                // A null slot is empty and is skipped.
                var shuttleData = PlayerData.DataSpace.GetShuttleUnitDataFromPartyPlace(i);
                if (shuttleData != null)
                    Launch(shuttleData);
            }
        }

        public void TryAddShuttle(ShuttleGameUnitData shuttleData)
        {
            // With no free place, the space wrapper is told of the failure and the shuttle's state
            // is left unchanged.
            if (!PlayerData.DataSpace.IsThereAFreePlaceInTheSpace)
            {
                PlayerData.DataSpace.FailToAddShuttle();
                return;
            }

            int levelOfAutopilot = PlayerData.DataProgress.GetLevelOfImprovement(TypeImprovement.Autopilot);
            // A ship whose id is below the autopilot level flies on autopilot; for example, at
            // level 2, ids 0 and 1 get Autopilot and id 2 gets Working.
            shuttleData.BusyState = shuttleData.GetId < levelOfAutopilot ? TypeGameUnitStates.Autopilot : TypeGameUnitStates.Working;

            PlayerData.DataSpace.AddShuttleToSpace(shuttleData);
            Launch(shuttleData);
        }

        public void RemoveShuttle(ShuttleGameUnitData shuttleData)
        {
            // Matches only an active view holding this exact data object; if none matches, nothing
            // changes.
            foreach (var shuttle in shuttles)
            {
                if (!shuttle.gameObject.activeSelf || shuttle.Data != shuttleData)
                    continue;

                shuttle.Stop();
                shuttleData.BusyState = TypeGameUnitStates.Free;
                PlayerData.DataSpace.RemoveShuttleFromSpace(shuttleData);
                return;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The multiplier is static, so it speeds up every shuttle, and each click restarts the
            // full duration instead of adding to it.
            SpaceShuttle.SpeedMultiplier = speedUpMultiplier;
            endTimeOfSpeedUp = Time.time + speedUpDuration;
            OnSpeedUp?.Invoke();
        }

        private void Update()
        {
            // Resets to normal speed once the duration has passed; the first check skips the reset
            // when no speed-up is active.
            if (SpaceShuttle.SpeedMultiplier != 1f && Time.time >= endTimeOfSpeedUp)
                SpaceShuttle.SpeedMultiplier = 1f;
        }

        private void ShowPlanets()
        {
            // Planet i is shown only when i is at most the current location id; for example,
            // location 1 shows planets 0 and 1.
            for (int i = 0; i < planets.Length; i++)
                planets[i].gameObject.SetActive(i <= PlayerData.DataSpace.GetIdActualLocation);
        }

        private void Launch(ShuttleGameUnitData shuttleData)
        {
            SpaceShuttle shuttle = null;
            // Reuses the first inactive view, and creates a new one only when every pooled view is
            // active.
            foreach (var spaceShuttle in shuttles)
            {
                if (!spaceShuttle.gameObject.activeSelf)
                {
                    shuttle = spaceShuttle;
                    break;
                }
            }

            if (shuttle == null)
            {
                shuttle = Instantiate(prefabOfShuttle, transform);
                shuttles.Add(shuttle);
            }

            var tavernCell = getTavernCellByUnit(shuttleData);
            // The view starts at the shuttle's tavern cell when one is found; otherwise it keeps
            // the position of the reused or newly created view.
            if (tavernCell != null)
                shuttle.transform.position = tavernCell.transform.position;

            // The scene's planets array must have an entry for every ShuttleClass value, because
            // that value indexes it directly.
            shuttle.Launch(shuttleData, planets[shuttleData.ShuttleClass].transform.position, DeliverMails);
        }

        /// <summary>
        /// Конец облета: корабль забирает письма своей планеты и приносит монеты и доставку
        /// </summary>
        private void DeliverMails(SpaceShuttle shuttle)
        {
            var shuttleData = shuttle.Data;
            // Efficiency scales the request: a max load of 10 at efficiency 0.5 asks for 5
            // letters.
            double efficiency = CoinsPerSecond.GetPlanetEfficiency(shuttleData.ShuttleClass);

            // TakeMails may return less than requested when the planet holds fewer letters;
            // MailsValue and the coin reward use the amount actually taken.
            shuttleData.MailsValue = PlayerData.DataResources.PlanetsDataWrapper.TakeMails(shuttleData.ShuttleClass, shuttleData.MaxMailsValue * efficiency);
            PlayerData.DataResources.AddMoney(Balance.GetReward(shuttleData.MailsValue), TypeMoney.Coin);
            PlayerData.DataResources.AddDeliveries(1);

            // Autopilot shuttles keep flying; working ones are stopped, set to Free and removed
            // from space after this one delivery.
            if (shuttleData.BusyState == TypeGameUnitStates.Working)
                RemoveShuttle(shuttleData);
        }
    }
}
