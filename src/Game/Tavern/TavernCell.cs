/*
 * Represents one tavern slot: it knows its index, placement and hit area, holds at most one unit
 * taken from a pool, and passes pointer input to the logic set through SetInteractiveLogic.
 * ClearCell resets the slot before it is refilled or given new logic.
 */
using System;
using CoreScripts.BaseScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using Game.Enums;
using Game.Tavern.InteractiveLogics;
using Game.Units;
using UnityEngine;

namespace Game.Tavern
{
    public class TavernCell : MonoBehaviour
    {
        [SerializeField]
        private TavernCellInteractiveLogicWrapper interactiveLogicOfTavernCell;
        [SerializeField]
        private Transform placeForItem;
        [SerializeField]
        private TextMesh price;
        [SerializeField]
        private GameObject block;
        [SerializeField]
        private SpriteRenderer Glow;
        
        private Unit actualUnit;

        private int index;

        private Bounds boundsOfCell;

        public void Init(int index)
        {
            this.index = index;
            interactiveLogicOfTavernCell.Init();
        }

        public int GetIndex => index;
        
        public void SetVisualData(Vector2 position, Vector2 sizeCell)
        {
            transform.position = position;
            // The input collider covers only 70% of the width, e.g. a 3 by 2 cell gets a 2.1 by 2
            // collider, while boundsOfCell keeps the full size for drop tests.
            interactiveLogicOfTavernCell.SetNewSize(new Vector2(sizeCell.x * .7f, sizeCell.y));
            // Z is set to 0 so Contains matches Vector2 points, which convert with z 0.
            boundsOfCell = new Bounds(transform.position.SetZ(0), sizeCell);
        }

        public bool ContainsPoint(Vector2 point)
        {
            return boundsOfCell.Contains(point);
        }

        public bool IsEmpty => actualUnit == null;

        public Unit GetActualUnit => IsEmpty ? null : actualUnit;

        public void FillCell(Func<TypeGameUnit, Transform,Unit> getUnitFromPool, GameUnitData data)
        {
            // Overwrites actualUnit without releasing the previous one, so Refresh clears the cell
            // before calling this.
            actualUnit = getUnitFromPool(data.GetTypeGameUnit, placeForItem);
            actualUnit.Init(data);
        }

        public void SetInteractiveLogic(IInteractiveLogic interactiveLogic)
        {
            interactiveLogicOfTavernCell.SetNewInteractiveLogic(interactiveLogic);
        }

        public void ClearCell()
        {
            price.gameObject.SetActive(false);
            block.SetActive(false);
            // Logic is stopped even for an empty cell, so an empty place's glow subscription is
            // released before new logic is attached.
            interactiveLogicOfTavernCell.StopLogic();

            if (IsEmpty) return;
            
            actualUnit.ClearUnit();
            actualUnit.gameObject.SetActive(false);
            actualUnit = null;
        }

        public void SetPrice(double priceValue)
        {
            price.text = GameHelper.FormatBigNumeric(priceValue, true);
            price.gameObject.SetActive(true);
            
            // A priced place also shows the block overlay on top of the price.
            block.SetActive(true);
        }

        public void SetBlock(bool isBlock)
        {
            gameObject.SetActive(!isBlock);
        }

        public void SetGlowAlpha(float alpha)
        {
            var color = Glow.color;
            color.a = alpha;
            Glow.color = color;
        }
    }
}
