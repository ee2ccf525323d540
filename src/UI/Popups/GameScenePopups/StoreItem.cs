/*
 * One row of the store: Init keeps the index, wires the buy button to the given purchase function,
 * then shows the sprite, name and coin price for that index. After a purchase that returns true,
 * the price is read again from Balance; a failed purchase leaves the row as it was.
 */
using System;
using CoreScripts;
using Game.Enums;
using Game.Units;
using UI.Elements;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Товар магазина кораблей: корабль id за монеты
/// </summary>
public class StoreItem : MonoBehaviour
{
    [SerializeField] protected BuyButton buyButton;
    [SerializeField] private DataBaseOfUnits dataBaseOfUnits;
    [SerializeField] private Image shuttleImage;
    [SerializeField] private Text shuttleNameText;

    protected int id;

    /// <param name="id">Индекс товара</param>
    /// <param name="tryBuy">Покупка товара: false, если купить не получилось</param>
    public void Init(int id, Func<int, bool> tryBuy)
    {
        this.id = id;
        buyButton.OnButtonPressed += (typeMoney, price) =>
        {
            if (tryBuy(this.id))
                RefreshPrice();
        };

        SetCharacter();
        RefreshPrice();
    }

    public virtual void SetCharacter()
    {
        shuttleImage.sprite = dataBaseOfUnits.GetUnit(id);
        shuttleNameText.text = dataBaseOfUnits.GetUnitName(id);
    }

    protected virtual void RefreshPrice()
    {
        buyButton.SetPrice(TypeMoney.Coin, Balance.GetPriceShuttle(id));
    }
}
