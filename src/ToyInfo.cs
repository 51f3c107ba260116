//玩具
public class ToyInfo
{
	/// <summary>
	/// Id and ItemId are separate numbers; nothing here ties them together.
	/// </summary>
	public int Id;
	public int ItemId;
}
