/*
 * Popup for hiring pilots: InitializeContent wires the hire button and fills the view. Each press
 * pays the autopilot coin price from Balance and, only if the money is removed, records an
 * Autopilot improvement purchase before refreshing. Once the open animation completes, the popup
 * raises the static OnOpened.
 */
using System;
using CoreScripts;
using CoreScripts.PlayerData;
using Game.Enums;
using UI.Elements;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Пилоты сами отправляют корабли до своего уровня обратно на орбиту
/// </summary>
public class PilotsPopup : ScaleGrowingPopup
{
    public static event Action OnOpened;

    [SerializeField] private Text pilotsText;
    [SerializeField] private BuyButton hireButton;

    public void InitializeContent()
    {
        // The button's money type and price are ignored; the price is read from Balance again.
        hireButton.OnButtonPressed += (typeMoney, price) => TryHirePilot();
        Refresh();
    }

    private void TryHirePilot()
    {
        if (!PlayerData.DataResources.RemoveMoney(Balance.GetPriceOfAutopilot(), TypeMoney.Coin))
            return;

        PlayerData.DataProgress.BuyImprovement(TypeImprovement.Autopilot);
        Refresh();
    }

    private void Refresh()
    {
        int levelOfAutopilot = PlayerData.DataProgress.GetLevelOfImprovement(TypeImprovement.Autopilot);

        pilotsText.text = levelOfAutopilot == 0 ? "No pilots yet" : $"Pilots fly shuttles up to level {levelOfAutopilot}";
        hireButton.SetPrice(TypeMoney.Coin, Balance.GetPriceOfAutopilot());
    }

    protected override void OnOpenWindowComplete()
    {
        base.OnOpenWindowComplete();
        OnOpened?.Invoke();
    }
}
