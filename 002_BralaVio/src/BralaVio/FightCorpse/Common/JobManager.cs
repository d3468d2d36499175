/*
 * Keeps a fixed in-memory list of jobs and looks them up by id; unknown ids yield null or an empty
 * name.
 */
using System.Collections.Generic;


namespace BralaVio.FightCorpse.Common
{
	public class JobManager
	{
		private List<JobVO> _jobList;
		
		public JobManager ()
		{
			_jobList = new List<JobVO>();
			JobVO vo = null;
			// Builds six placeholder jobs with ids 1 to 6, named job1 through job6.
			for(int i=1; i < 7; i++){
				vo = new JobVO();
				vo.id = i;
				vo.name = "job" + i;
				vo.detail = "this is " + vo.name;
				_jobList.Add(vo);
			}			
		}
		
		private static readonly JobManager _instance = new JobManager();
		public static JobManager Instance{
			get{
				return _instance;
			}
		}
		
		/// <summary>
		/// Linear scan returning the first job with a matching id.
		/// </summary>
		public JobVO GetJobVOById(int jobId){
			foreach(JobVO jVO in _jobList){
				if(jVO.id == jobId){
					return jVO;
				}
			}
			return null;
		}
		
		/*根据jobId获得职业名称*/
		public string GetJobNameById(int jobId){
			JobVO vo = GetJobVOById(jobId);
			if(vo != null)return vo.name;
			return string.Empty;
		}		
		
	}
}
