//七天签到奖励
public class SignRewardInfo
{
	/// <summary>
	/// Both are plain ints that default to zero; nothing checks them.
	/// </summary>
	public int ItemId;
	public int Number;
}
