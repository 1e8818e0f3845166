namespace LanreRa
{
    /// <summary>
    /// Kind of a store product (ProductData.ProductType).
    /// </summary>
    public enum ProdType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
