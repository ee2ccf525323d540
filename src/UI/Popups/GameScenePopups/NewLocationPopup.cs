/*
 * Scaling popup that announces a location by its number.
 */
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups.GameScenePopups
{
    public class NewLocationPopup : ScaleGrowingPopup
    {
        [SerializeField] private Text locationText;

        public void SetLocation(int idLocation)
        {
            // Ids count from zero, so id 2 reads Location 3.
            locationText.text = $"Location {idLocation + 1}";
        }
    }
}
