/*
 * Shows a price in a chosen currency on a button, dims it when coins fall short, and passes
 * presses on to subscribers. SetPrice and SetLock store state and call Refresh, which swaps
 * sprites and text and then rechecks affordability. The money-change subscription made in Awake
 * reruns that check. OnPressed raises OnButtonPressed with the stored currency and price unless
 * the button is locked.
 */
using System;
using CoreScripts;
using CoreScripts.PlayerData;
using Game;
using Game.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Elements
{
    public class BuyButton : MonoBehaviour
    {
        [SerializeField] private Image buttonImage;
        [SerializeField] private Image iconImage;
        [SerializeField] private Text amountText;

        [SerializeField] private Sprite[] iconSprites;
        [SerializeField] private Sprite[] buttonSprites;
        
        private bool isLocked;
        private TypeMoney currentCurrency;
        private double currentPrice;

        public event Action<TypeMoney, double> OnButtonPressed;

        private void Awake()
        {
            PlayerData.DataResources.ChangedMoneyValue += RefreshAvailability;
        }

        public void SetLock(bool locked)
        {
            isLocked = locked;
            
            Refresh();
        }

        public void SetPrice(TypeMoney currency, double price)
        {
            currentCurrency = currency;
            currentPrice = price;
            
            Refresh();
        }

        private void Refresh()
        {
            if (!isLocked)
            {
                // Sprite slots are the currency value minus one, so a currency whose value is 1
                // uses slot 0.
                buttonImage.sprite = buttonSprites[(int)currentCurrency-1];
                iconImage.sprite = iconSprites[(int)currentCurrency-1];
                amountText.text = GameHelper.FormatBigNumeric(currentPrice);
            }
            else
            {
                // The locked state uses slot 2 of both arrays whatever the currency, and replaces
                // the price with a fixed label.
                buttonImage.sprite = buttonSprites[2];
                iconImage.sprite = iconSprites[2];
                amountText.text = "LOCKED";
            }
            
            // Passes Coin so the affordability check below is not skipped.
            RefreshAvailability(TypeMoney.Coin);
        }

        private void RefreshAvailability(TypeMoney type)
        {
            // The money-change handler can run after the image is destroyed, and Unity's null
            // check returns early in that case.
            if (buttonImage == null)
                return;

            if (type != TypeMoney.Coin)
                return;
            
            // Affordability is judged against the coin balance. Coins at or above the stored price
            // give full opacity, and fewer coins give alpha 0.5.
            if (PlayerData.DataResources.Coins >= currentPrice)
                buttonImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            else
                buttonImage.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            
        }

        public void OnPressed()
        {
            if (isLocked)
                return;

            OnButtonPressed?.Invoke(currentCurrency, currentPrice);
        }

        public void SetTag(string tag)
        {
            gameObject.tag = tag;

            // The tag is copied to the icon and the amount text as well as the button object.
            iconImage.tag = tag;
            amountText.tag = tag;
        }
    }
}
