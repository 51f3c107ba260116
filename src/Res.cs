using System.Collections.Generic;

/// <summary>
/// The config tables that TextController reads from Config.xml, by id (sign-in and magic rewards
/// by their row index, which the saves store).
/// </summary>
public static class Res
{
	public static Dictionary<int, ItemInfo> ItemInfos = new Dictionary<int, ItemInfo>();
	public static Dictionary<int, StateInfo> StateInfos = new Dictionary<int, StateInfo>();
	public static Dictionary<int, PropertyInfo> PropertyInfos = new Dictionary<int, PropertyInfo>();
	public static Dictionary<int, SignRewardInfo> SignRewardInfos = new Dictionary<int, SignRewardInfo>();
	public static Dictionary<int, RewardInfo> RewardInfos = new Dictionary<int, RewardInfo>();
	public static Dictionary<int, TaskInfo> TaskInfos = new Dictionary<int, TaskInfo>();
	public static Dictionary<int, ToyInfo> ToyInfos = new Dictionary<int, ToyInfo>();
}
