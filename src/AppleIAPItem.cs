/// <summary>
/// Plain data holder for a product's display title, description, price and currency.
/// </summary>
public class AppleIAPItem
{
	public string title;
	public string description;
	public float price;
	public string currency;
}
