//每日任务：类型，需要次数，奖励金币
public class TaskInfo
{
	/// <summary>
	/// All three default to zero; a Count of zero is not rejected.
	/// </summary>
	public int Type;
	public int Count;
	public int Reward;
}
