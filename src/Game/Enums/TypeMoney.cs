namespace Game.Enums
{
    /// <summary>
    /// Тип валюты. Значение - 1 это индекс спрайта в BuyButton
    /// </summary>
    public enum TypeMoney
    {
        Coin = 1,
        Diamond = 2
    }
}
