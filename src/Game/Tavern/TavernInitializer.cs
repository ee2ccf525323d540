/*
 * Builds the tavern grid. It tops the cell list up to twelve from the prefab, then lays the cells
 * out in three columns and four rows inside a band of the main camera's view, spanning its full
 * width between 13% and 46% of the height. Each cell gets its index and bounds, and the band's
 * world bounds are returned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Tavern
{
    public class TavernInitializer
    {
        private TavernCell prefabOfTavernCell;
        private Transform parentOfTavernCells;
        private List<TavernCell> tavernCells;

        public TavernInitializer(TavernCell prefabOfTavernCell, Transform parentOfTavernCells, List<TavernCell> tavernCells)
        {
            this.prefabOfTavernCell = prefabOfTavernCell;
            this.parentOfTavernCells = parentOfTavernCells;
            this.tavernCells = tavernCells;
        }

        public Bounds Init()
        {
            // Throws before any work, since padding the list depends on the prefab.
            if (prefabOfTavernCell == null)
                throw new UnityException("prefabOfTavernCell == null");

            if (tavernCells.Count < 12)
                RepairNumberOfCells();
            
            
            var mainCamera = Camera.main;
            
            
            Vector2 pointOfMinTavernLocation = mainCamera.ViewportToWorldPoint(new Vector3(0f, .13f, 0f));
            Vector2 pointOfMaxTavernLocation = mainCamera.ViewportToWorldPoint(new Vector3(1, .46f, 0));

            Bounds absoluteBoundsOfTavernCell = new Bounds((pointOfMinTavernLocation + pointOfMaxTavernLocation) / 2,
                pointOfMaxTavernLocation - pointOfMinTavernLocation);

            // Example: a band 6 wide and 4 high gives 2 by 1 cells, with the first centre at min.x
            // + 1 and max.y - 0.5.
            Vector2 sizeOfTavernCell = new Vector2(absoluteBoundsOfTavernCell.size.x / 3f,
                absoluteBoundsOfTavernCell.size.y / 4f);
            
            float actualPointX = absoluteBoundsOfTavernCell.min.x + sizeOfTavernCell.x / 2;
            float actualPointY = absoluteBoundsOfTavernCell.max.y - sizeOfTavernCell.y / 2;
            
            Debug.Log($"SizeCell: {sizeOfTavernCell}");

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Cells are numbered row by row from the top-left, so row 2, column 1 is cell
                    // 7.
                    var numberOfCell = i * 3 + j;
                    tavernCells[numberOfCell].Init(numberOfCell);
                    tavernCells[numberOfCell].SetVisualData(new Vector2(actualPointX, actualPointY), sizeOfTavernCell);
                    actualPointX +=
                        sizeOfTavernCell.x;
                }

                // Each new row restarts at the left column and moves one cell height down.
                actualPointX = absoluteBoundsOfTavernCell.min.x + sizeOfTavernCell.x / 2;
                actualPointY -= sizeOfTavernCell.y;
            }

            return absoluteBoundsOfTavernCell;
        }
        
        private void RepairNumberOfCells()
        {
            // Only missing cells are added; a list longer than twelve is left as is, and cells
            // past index 11 are not laid out.
            var deltaOfCellsInWorldToCells = 12 - tavernCells.Count;

            for (int i = 0; i < deltaOfCellsInWorldToCells; i++)
            {
                TavernCell tavernCell = GameObject.Instantiate(prefabOfTavernCell, parentOfTavernCells);
                tavernCells.Add(tavernCell);
            }
        }
    }
}
