using System.Collections.Generic;

/// <summary>
/// An in-app product; once activated, XMLManager unlocks its items after every load.
/// </summary>
public class IAPProduct
{
	public string ProductKey { get; private set; }
	public List<IAPItem> Items { get; private set; }
	public bool IsActivated { get; set; }

	public IAPProduct(string productKey, List<IAPItem> items)
	{
		ProductKey = productKey;
		Items = items;
	}
}
