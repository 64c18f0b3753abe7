/// <summary>
/// Plain holder for one store package: ID, title and text price.
/// </summary>
public class StorePackagesData
{
	public string ID;
	public string Title;
	public string price;
}
