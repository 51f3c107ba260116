//等级经验
public class PropertyInfo
{
	/// <summary>
	/// Both default to zero, and nothing here bounds Level or Exp.
	/// </summary>
	public int Level;
	public int Exp;
}
