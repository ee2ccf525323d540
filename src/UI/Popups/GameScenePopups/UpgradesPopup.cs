/*
 * Lists one upgrade item per rocket class, with ids from 0 to the current location id, and pays
 * for upgrades. A paid upgrade raises that class's LevelOfMaxMailValues by one and refreshes all
 * units through the resources; if the coins can't be removed, nothing changes. OnOpened fires
 * after the open animation.
 */
using System;
using CoreScripts;
using CoreScripts.PlayerData;
using Game.Enums;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;

/// <summary>
/// Улучшения классов кораблей: по одному на каждую открытую локацию
/// </summary>
public class UpgradesPopup : ScaleGrowingPopup
{
    public static event Action OnOpened;

    [SerializeField] private ClassRocketsUpgradeStoreItem prefabOfItem;
    [SerializeField] private Transform content;

    public void InitializeContent()
    {
        // Location id 2 gives three classes: 0, 1 and 2.
        int numberOfClasses = (int)PlayerData.DataSpace.GetIdActualLocation + 1;

        for (int idClass = 0; idClass < numberOfClasses; idClass++)
            Instantiate(prefabOfItem, content).Init(idClass, TryUpgradeClass);
    }

    private bool TryUpgradeClass(int idClass)
    {
        if (!PlayerData.DataResources.RemoveMoney(Balance.GetPriceForUpgradeShuttleClass(idClass), TypeMoney.Coin))
            return false;

        PlayerData.DataProgress.GetRocketClassData(idClass).LevelOfMaxMailValues++;
        PlayerData.DataResources.RefreshAllUnits();

        return true;
    }

    protected override void OnOpenWindowComplete()
    {
        base.OnOpenWindowComplete();
        OnOpened?.Invoke();
    }
}
