/// <summary>
/// Saved state of one product: its key and whether it is activated.
/// </summary>
public class ShadowProductData
{
	public string ID { get; set; }
	public bool Flag { get; set; }
}
