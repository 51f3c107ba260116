//物品，1为金币
public class ItemInfo
{
	/// <summary>
	/// Plain public fields with no checks; unset values stay zero and null.
	/// </summary>
	public int Id;
	public string Name;
}
