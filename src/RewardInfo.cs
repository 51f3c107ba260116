//魔法卡片奖励
public class RewardInfo
{
	/// <summary>
	/// Itemid has a lower-case i, unlike SignRewardInfo.ItemId; both default to zero.
	/// </summary>
	public int Itemid;
	public int Count;
}
