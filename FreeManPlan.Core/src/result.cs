/*
 * Plain container for a result code, message, error type and status flag.
 */
namespace se.alvotix.FreeManPlan
{
	public class result
	{
		public int res;
		public string msg;
		public ErrorType err;
		public bool retStatus;
	}
}
