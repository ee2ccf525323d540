/*
 * Adds a level label and a progress fill to the info block. SetDeliveries puts the ratio into the
 * image, where Unity clamps fillAmount to 0–1, and the progress text into the inherited value
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameUI
{
    public class PlayerLevelInfoBlock : InfoBlock
    {
        [SerializeField] private Text playerLevelValueText;
        [SerializeField] private Image progressImage;

        public void SetLevel(int playerLevel)
        {
            playerLevelValueText.text = playerLevel.ToString();
        }

        public void SetDeliveries(float fillAmount, string progressValueText)
        {
            this.progressImage.fillAmount = fillAmount;
            this.ValueText.text = progressValueText;
        }
    }
}
