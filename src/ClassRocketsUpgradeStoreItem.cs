/*
 * Fills one store entry for upgrading the rocket class given by the inherited id, and prices the
 * shared buy button. RefreshPrice runs the base refresh first. It then reads the class's saved
 * upgrade level and turns it into the current and next load multipliers using the remote upgrade
 * rate. It picks a sprite from the unit database and sums the mail outtake of party shuttles in
 * that class.
 */
using System;
using CoreScripts;
using CoreScripts.BaseScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game;
using Game.Enums;
using Game.Units;
using UI.Elements;
using UnityEngine;
using UnityEngine.UI;

public class ClassRocketsUpgradeStoreItem : StoreItem
{
    [SerializeField] private DataBaseOfUnits shuttleDB;
    
    [SerializeField] private Image classImage;
    [SerializeField] private Text classText;
    [SerializeField] private Text levelText;
    [SerializeField] private Text maxLoadText;
    [SerializeField] private Text currentOuttakeText;
    [SerializeField] private Text nextMaxLoadText;

    public override void SetCharacter() {}

    protected override void RefreshPrice()
    {
        base.RefreshPrice();

        int levelOfMaxMailValues = PlayerData.DataProgress.GetRocketClassData(id).LevelOfMaxMailValues;
        // The multiplier is the rate raised to the saved level. With rate 1.5 and level 2 the
        // labels read "3 lvl" and x2.3, and the next-level label uses level 3, giving x3.4.
        double valueUp = Math.Pow(RemoteBalance.Values.PlanetBalance[id].ShuttleUpgradeRate, levelOfMaxMailValues);
        double valueNextUp = Math.Pow(RemoteBalance.Values.PlanetBalance[id].ShuttleUpgradeRate, levelOfMaxMailValues+1);

        // The sprite index steps by five per class: class 0 uses unit 4 and class 1 uses unit 9.
        classImage.sprite = shuttleDB.GetUnit(4 + id * 5);
        classText.text = $"Class {id + 1}";
        levelText.text = $"{levelOfMaxMailValues + 1} lvl";
        maxLoadText.text = $"x{valueUp:0.0}";
        nextMaxLoadText.text = $"Next lvl up to x{valueNextUp:0.0}";

        double currentOuttake = 0;
        // Walks party places 0 to 9, skipping empty places (null) and shuttles of other classes.
        for (int i = 0; i < 10; i++)
        {
            ShuttleGameUnitData gameUnit = PlayerData.DataSpace.GetShuttleUnitDataFromPartyPlace(i);
            if (gameUnit != null)
            {
                if (gameUnit.ShuttleClass != id) continue;
                
                // Orbit time is 360 divided by orbital speed, so each shuttle adds max mails per
                // orbit time. At speed 36 the orbit takes 10, and 500 mails adds 50/s.
                float time = 360 / Balance.GetOrbitalSpeed(gameUnit.GetId);
                currentOuttake += (float)gameUnit.MaxMailsValue / time;
            }
        }
        currentOuttakeText.text = $"{GameHelper.FormatBigNumeric(currentOuttake)}/s";
        
        buyButton.SetPrice(TypeMoney.Coin, Balance.GetPriceForUpgradeShuttleClass(id));
    }
}
