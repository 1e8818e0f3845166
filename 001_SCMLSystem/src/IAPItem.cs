/// <summary>
/// One content item of a product or daily item: Parameter is the ID of the level, character or
/// muncher that IAPType names (or the amount for DNA).
/// </summary>
public class IAPItem
{
	public IAPItemType IAPType { get; private set; }
	public int Parameter { get; private set; }

	public IAPItem(IAPItemType type, int parameter)
	{
		IAPType = type;
		Parameter = parameter;
	}
}
