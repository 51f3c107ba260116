//猫的状态值
public class StateInfo
{
	/// <summary>
	/// Six separate ints, each zero until set; no range is enforced.
	/// </summary>
	public int Type;
	public int Play;
	public int Eat;
	public int Bathe;
	public int Shit;
	public int Sleep;
}
