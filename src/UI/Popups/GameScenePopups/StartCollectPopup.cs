using Game;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups.GameScenePopups
{
    /// <summary>
    /// Монеты, собранные кораблями, пока игрока не было
    /// </summary>
    public class StartCollectPopup : ScaleGrowingPopup
    {
        [SerializeField] private Text coinsText;

        public void SetCoins(double coins)
        {
            coinsText.text = GameHelper.FormatBigNumeric(coins);
        }
    }
}
