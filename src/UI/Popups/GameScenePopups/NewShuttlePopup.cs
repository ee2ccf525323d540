/*
 * Scaling popup that shows a shuttle given by id, with its sprite and name taken from the unit
 * database, the same lookup by id that UnitShuttle uses for its skin.
 */
using Game.Units;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups.GameScenePopups
{
    public class NewShuttlePopup : ScaleGrowingPopup
    {
        [SerializeField] private DataBaseOfUnits shuttleDB;
        [SerializeField] private Image shuttleImage;
        [SerializeField] private Text shuttleNameText;

        public void SetIdNewShuttle(int idShuttle)
        {
            shuttleImage.sprite = shuttleDB.GetUnit(idShuttle);
            shuttleNameText.text = shuttleDB.GetUnitName(idShuttle);
        }
    }
}
