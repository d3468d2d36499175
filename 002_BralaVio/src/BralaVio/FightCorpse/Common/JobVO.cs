/*
 * Plain data holder for one job's id, name and detail.
 */
namespace BralaVio.FightCorpse.Common
{
	public class JobVO
	{
		public int id;
		public string name = string.Empty;
		public string detail = string.Empty;
		
		public JobVO ()
		{
		}
	}
}
