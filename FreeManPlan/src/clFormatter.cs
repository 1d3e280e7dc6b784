namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Input formatter that ucCompany and ucEmployee create into their field validInput. None of
	/// its members are used, so it has none.
	/// </summary>
	public class clFormatter
	{
	}
}
