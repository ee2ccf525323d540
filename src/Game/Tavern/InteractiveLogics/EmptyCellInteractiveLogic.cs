/*
 * Drives a tavern place that holds no unit. Blocked places are hidden, and priced places show
 * their shipyard price and can be bought by clicking. A priced place not yet marked as glowed
 * plays a one-time glow pulse as soon as no popup is open.
 */
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.SaveModels.PlayerDatas.Other;
using Game.Enums;
using UI.Popups.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using JetBrains.Annotations;
using CoreScripts;

namespace Game.Tavern.InteractiveLogics
{
	public class EmptyCellInteractiveLogic : IInteractiveLogic
	{
        private TavernCell actualCell;

        private TavernPlace actualCellData;
        private int idPlace;
        
        public EmptyCellInteractiveLogic(int idPlace, TavernCell actualCell, TavernPlace actualCellData)
        {
            this.idPlace = idPlace;
            this.actualCell = actualCell;
            this.actualCellData = actualCellData;

            // SetBlock deactivates the whole cell GameObject, so blocked places also drop out of
            // drop-target searches that skip inactive cells.
            actualCell.SetBlock(actualCellData.State == TypeStateOfTavernPlace.Block);

            if (actualCellData.State == TypeStateOfTavernPlace.Price)
            {
                actualCell.SetPrice(Balance.GetPriceOfShipyardPlace(idPlace));
                
                // IsGlowed is kept on the place data, so the pulse plays only once per place
                // however often this logic is rebuilt.
                if(actualCellData.IsGlowed)
                    return;
                
                if (BasePopup.GetCountPopups == 0)
                    StartGlowing(0);
                else
                    BasePopup.NumberOfPopupsChangedEvent += StartGlowing;
            }
            
        }
        
        public void OnClick(PointerEventData data)
        {
            if (actualCellData.State == TypeStateOfTavernPlace.Price)
                PlayerData.DataResources.TryBuyShipyardPlace(idPlace);
        }

        public void OnStartDrag(PointerEventData data)
        {
            
        }

        public void OnDragProcess(PointerEventData data)
        {
            
        }

        public void OnEndDrag(PointerEventData data)
        {
            
        }

        /// <summary>
        /// Unsubscribing here covers a cell that is rebuilt before any popup closed and the glow
        /// ran.
        /// </summary>
        public void StopLogic()
        {
            BasePopup.NumberOfPopupsChangedEvent -= StartGlowing;
        }

        public void StartGlowing(int numberOfPopups)
        {
            if (numberOfPopups != 0)
                return;
            
            BasePopup.NumberOfPopupsChangedEvent -= StartGlowing;
            var sequence = DOTween.Sequence();
            sequence.Append(DOVirtual.Float(0, 1, .5f, value =>
            {
                actualCell.SetGlowAlpha(value);
            }).SetEase(Ease.OutCubic));
            // The pulse fades in over 0.5 s, holds 0.5 s and fades out over 0.5 s, 1.5 s in total.
            sequence.AppendInterval(.5f);
            sequence.Append(DOVirtual.Float(1, 0, .5f, value =>
            {
                actualCell.SetGlowAlpha(value);
            }).SetEase(Ease.OutCubic));

            actualCellData.IsGlowed = true;
        }
	}
}
