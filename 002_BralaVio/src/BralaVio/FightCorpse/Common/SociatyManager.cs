/*
 * Loads two protobuf tables from local files, a SociatyTremVO from SociatyTrem.txt and a list of
 * SociatySuperviseVO from Sociaty.txt, and exposes them through one shared instance. InitData also
 * creates an empty SociatyVO and fills the dedicate and member lists with generated entries, so
 * those getters return data built in code rather than loaded. Every field set by InitData stays
 * null until it runs, and the getters hand out the stored objects themselves, so callers that
 * change them change the shared state.
 */
using System.Collections.Generic;
using ProtoBuf;
using BralaVio.FightCorpse.VO.Sociaty;
using BrateLix.LocalData;

namespace BralaVio.FightCorpse.Common
{
    public class SociatyManager
	{
		//单例模式
		private static readonly SociatyManager _instance = new SociatyManager();
        public static SociatyManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private List<SociatySuperviseVO> _sociatyList;

        private SociatyTremVO _tremVO;
        
        public void InitData()
		{
            using (var file = LocalDataManager.Instance.LoadProtoBufFile("SociatyTrem.txt"))
			{
                _tremVO = Serializer.Deserialize<SociatyTremVO>(file);
				file.Close();
				file.Dispose();
			}

            using (var file = LocalDataManager.Instance.LoadProtoBufFile("Sociaty.txt"))
			{
                _sociatyList = Serializer.Deserialize<List<SociatySuperviseVO>>(file);
				file.Close();
				file.Dispose();
			}

		    _mySociaty = new SociatyVO();
            _dedicateLst = new List<DedicateVO>();

            {
                DedicateVO vo = null;
                // Builds 50 entries named test0 to test49, each count being 10000 times its index,
                // so counts run from 0 to 490000.
                for( var i=0; i< 50; ++i )
                {
                    vo = new DedicateVO();
                    vo.name = "test" + i;
                    vo.count = 10000 * i;
                    _dedicateLst.Add(vo);
                }



                _memberList = new List<MemberVO>();

                MemberVO mv = null;
                // Builds 10 members with ids 0 to 9, level id times 10 (0 to 90), and state
                // alternating 0 and 1 by id parity.
                for( var i=0; i< 10; ++i )
                {
                    mv = new MemberVO();
                    mv.job = 1;
                    mv.id = i;
                    mv.level = i * 10;
                    mv.name = "player" + i;
                    mv.sit = 2;
                    mv.state = i%2;
                    mv.time = 10;
                    _memberList.Add(mv);
                }

                // Both fields point at the same list object, so a change made through
                // GetMemberList shows in GetNMemberList too.
                _nMemberList = _memberList;
            }
		}

	    public int sociatyExp = 40;

	    private SociatyVO _mySociaty;

        private List<DedicateVO> _dedicateLst;

        private List<MemberVO> _memberList;

        private List<MemberVO> _nMemberList;


        /// <summary>
        /// 获取社团信息
        /// </summary>
        /// <param name="id">The identifier.</param>
        public SociatySuperviseVO GetSuperviseVO(int id)
		{
            // Linear search returning the first entry with a matching id, or null when none
            // matches; throws if InitData has not run, since _sociatyList is still null.
            foreach (var vo in _sociatyList)
			{
				if (vo.id == id)
				{
					return vo;
				}
			}
		
			return null;
		}

        public List<SociatySuperviseVO> GetSociatyList()
	    {
	        return _sociatyList;
	    }

        public SociatyVO GetSociatyVO()
        {
            return _mySociaty;
        }

        public List<DedicateVO> GetDedicateList()
        {
            return _dedicateLst;
        }

        public List<MemberVO> GetMemberList()
        {
            return _memberList;
        }

        public List<MemberVO> GetNMemberList()
        {
            return _nMemberList;
        }

        /// <summary>
        /// Public fields with fixed starting values that any caller may overwrite.
        /// </summary>
        public int myJob = 3;

        public int myDedicate = 999;

        public SociatyTremVO TremVO { get { return _tremVO; } }

		/// <summary>
		/// 取得社团技能等级
		/// </summary>
		public int GetSkillLevel()
		{
			return 0;
		}
	}
}
