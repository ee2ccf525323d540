/*
 * Keeps the twelve tavern cells in step with the saved tavern places and routes cell input back
 * into game actions. Awake lays the cells out; Init must then supply the unit pool, the space
 * controller and the merge action. After that, Refresh rebuilds changed cells and attaches
 * shuttle, crate or empty-place logic. Callbacks from that logic launch or recall shuttles, open
 * crates and request merges, while events for removed shuttles and bought autopilot upgrades
 * refresh visuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.SaveModels.PlayerDatas.Other;
using DG.Tweening;
using Game.Enums;
using Game.Space;
using Game.Tavern.InteractiveLogics;
using Game.Units;
using UI.Popups.Core;
using UnityEngine;
using JetBrains.Annotations;

namespace Game.Tavern
{
    /// <summary>
    /// Awake also runs in the editor, so the initializer can instantiate missing cells into the
    /// scene outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class TavernController : MonoBehaviour
    {
        /// <summary>
        /// An index in this list is the tavern place id; the initializer orders cells row by row,
        /// three per row.
        /// </summary>
        [SerializeField]
        private List<TavernCell> tavernCells = new List<TavernCell>();

        [SerializeField]
        private TavernCell prefabOfTavernCell;
        [SerializeField]
        private Transform parentOfTavernCells;
        
        protected Func<TypeGameUnit, Transform, Unit> GetUnitFromPool;
        protected Action<TavernCell, TavernCell> TryMerge;

        private SpaceController spaceController;

        private void Awake()
        {
            // Pads the list to twelve cells and positions them; Refresh indexes places 0 to 11, so
            // this must come first.
            new TavernInitializer(prefabOfTavernCell, parentOfTavernCells, tavernCells).Init();
        }

        public void Init([NotNull] Func<TypeGameUnit, Transform, Unit> getUnitFromPool, SpaceController spaceController, Action<TavernCell, TavernCell> tryMerge)
        {
            this.GetUnitFromPool = getUnitFromPool;
            this.spaceController = spaceController;
            this.TryMerge = tryMerge;
            
            PlayerData.DataSpace.RemovedShuttle += RemoveShuttleFromSpace;
            PlayerData.DataProgress.ImprovementIsBoughtEvent += OnProgressBuy;
            Refresh();
        }

        #region Event_actions

        /// <summary>
        /// Compares data by reference and only resets the look of the shuttle whose data left
        /// space.
        /// </summary>
        private void RemoveShuttleFromSpace(ShuttleGameUnitData data)
        {
            foreach (var tavernCell in tavernCells)
            {
                if(tavernCell.GetActualUnit == null) continue;
                var shuttleData = tavernCell.GetActualUnit.GetGameUnitData as ShuttleGameUnitData;
                if (shuttleData == data)
                {
                    var shuttle = tavernCell.GetActualUnit as UnitShuttle;
                    shuttle.SetTavernState();
                }
            }
        }

        private void OnProgressBuy(TypeImprovement typeImprovement)
        {
            if(typeImprovement != TypeImprovement.Autopilot)
                return;
            
            RefreshAutopilot();
        }

        #endregion

        #region Methods

        public void Refresh()
        {
            for (int idPlace = 0; idPlace < 12; idPlace++)
            {
                var tavernPlaceData = PlayerData.DataResources.GetTavernPlaceData(idPlace);

                if (tavernPlaceData.UnitData != null)
                {
                    // When the same data object is already shown, the cell is left alone, keeping
                    // its logic and any drag in progress.
                    if(!tavernCells[idPlace].IsEmpty && tavernPlaceData.UnitData == tavernCells[idPlace].GetActualUnit.GetGameUnitData)
                        continue;

                    // ClearCell stops the previous logic before the pooled unit and the new logic
                    // replace it.
                    tavernCells[idPlace].ClearCell();
                    tavernCells[idPlace].FillCell(GetUnitFromPool, tavernPlaceData.UnitData);

                    IInteractiveLogic interactiveLogic = null;
                    
                    if (tavernPlaceData.UnitData.GetTypeGameUnit == TypeGameUnit.Shuttle)
                    {
                        interactiveLogic =
                            new ShuttleInteractiveLogic(tavernCells[idPlace], GetUnitFromPool, CheckClickCell, CheckEndDrag);
                    }

                    // Units of any other type get null logic, which the wrapper treats as ignoring
                    // all input.
                    if (tavernPlaceData.UnitData.GetTypeGameUnit == TypeGameUnit.Box)
                        interactiveLogic =
                            new CrateInteractiveLogic(tavernCells[idPlace], GetUnitFromPool, CheckClickCell);

                    tavernCells[idPlace].SetInteractiveLogic(interactiveLogic);
                }
                else
                {
                    // Empty places get fresh logic on every Refresh; the old one is stopped inside
                    // ClearCell.
                    tavernCells[idPlace].ClearCell();
                    tavernCells[idPlace].SetInteractiveLogic(
                        new EmptyCellInteractiveLogic(idPlace, tavernCells[idPlace], tavernPlaceData));
                }
            }
        }

        /// <summary>
        /// Обновляет статус отправления на орбиту шаттлов, в случае если создается эффект улучшения "Автопилот".
        /// </summary>
        public void RefreshAutopilot()
        {
            var level = PlayerData.DataProgress.GetLevelOfImprovement(TypeImprovement.Autopilot);

            for (int idPlace = 0; idPlace < 12; idPlace++)
            {
                var tavernPlaceData = PlayerData.DataResources.GetTavernPlaceData(idPlace);

                if (tavernPlaceData.UnitData == null) continue;
                if (tavernPlaceData.UnitData.GetTypeGameUnit != TypeGameUnit.Shuttle) continue;
                if (tavernPlaceData.UnitData.BusyState != TypeGameUnitStates.Working) continue;

                var shuttleId = (tavernPlaceData.UnitData as ShuttleGameUnitData).GetId;
                // Only working shuttles whose id is below the autopilot level switch over: level 3
                // covers ids 0, 1 and 2.
                if (shuttleId >= level) continue;
                tavernPlaceData.UnitData.BusyState = TypeGameUnitStates.Autopilot;
                var shuttle = tavernCells[idPlace].GetActualUnit as UnitShuttle;
                shuttle.SetTavernState();
            }
            // Refresh follows so cells reflect any other changed places; cells whose data object
            // is unchanged keep their unit.
            Refresh();
        }

        #endregion

        #region callbacks

        private void CheckClickCell(TavernCell sourceCell)
        {
            switch (sourceCell.GetActualUnit.GetTypeGameUnit)
            {
                case TypeGameUnit.Box:
                    // Crates are read through UnitShuttle, which ShuttleCrate extends, to get the
                    // id of the shuttle data built in its Init.
                    var box = sourceCell.GetActualUnit as UnitShuttle;
                    var boxData = box.GetGameUnitData as ShuttleGameUnitData;
                    // The place is cleared and refilled with a new unit of that id, so the data
                    // object differs and Refresh rebuilds the cell.
                    PlayerData.DataResources.ClearPlaceAtTheTavern(sourceCell.GetIndex);
                    PlayerData.DataResources.AddNewHeroToTavern(boxData.GetId, sourceCell.GetIndex, 1);
                    Refresh();
                    break;
                case TypeGameUnit.Shuttle:
                    var shuttle = sourceCell.GetActualUnit as UnitShuttle;
                    var shuttleData = sourceCell.GetActualUnit.GetGameUnitData as ShuttleGameUnitData;

                    // An autopilot shuttle is recalled and a free one is offered to space; other
                    // states only refresh the look.
                    if (shuttle.GetBusyState == TypeGameUnitStates.Autopilot)
                        spaceController.RemoveShuttle(shuttleData);
                    else if (shuttle.GetBusyState == TypeGameUnitStates.Free)
                        spaceController.TryAddShuttle(shuttleData);

                    shuttle.SetTavernState();
                    break;
            }
        }

        private void CheckEndDrag(TavernCell sourceCell, Vector2 pointOfEndDrag)
        {
            switch (sourceCell.GetActualUnit.GetTypeGameUnit)
            {
                case TypeGameUnit.Box:

                    break;
                case TypeGameUnit.Shuttle:
                    var shuttle = sourceCell.GetActualUnit as UnitShuttle;
                    var shuttleData = sourceCell.GetActualUnit.GetGameUnitData as ShuttleGameUnitData;
                    var mergingCell = FindTavernCellByPoint(pointOfEndDrag);
                    if (mergingCell != null)
                    {
                        var mergingCellData = PlayerData.DataResources.GetTavernPlaceData(mergingCell.GetIndex);
                        
                        // Drops on places not in the Bought state do nothing more; the drag logic
                        // has already restored the shuttle's look before calling here.
                        if (mergingCellData.State != TypeStateOfTavernPlace.Bought) return;
                        
                        shuttle.SetTavernState();
                        TryMerge(sourceCell, mergingCell);
                    }
                    else
                        shuttle.SetTavernState();
                    break;
            }
        }

        #endregion

        #region Finders

        /// <summary>
        /// Inactive cells, such as blocked places, are skipped; the first cell in list order whose
        /// full bounds contain the point wins.
        /// </summary>
        private TavernCell FindTavernCellByPoint(Vector2 point)
        {
            for (int i = 0; i < tavernCells.Count; i++)
            {
                if (!tavernCells[i].gameObject.activeSelf) continue;
                if (tavernCells[i].ContainsPoint(point))
                    return tavernCells[i];
            }
            return null;
        }
        
        public TavernCell GetTavernCellByUnit(GameUnitData unit)
        {
            // Matches by data reference, not by id.
            return tavernCells.FirstOrDefault(x => !x.IsEmpty && x.GetActualUnit.GetGameUnitData == unit);
        }
        
        public TavernCell GetFirstNotEmptyCell()
        {
            // Refreshes first so the answer reflects the saved tavern data rather than stale
            // cells.
            Refresh();
            return tavernCells.FirstOrDefault(x => !x.IsEmpty);
        }

        #endregion
        
        
    }
}
