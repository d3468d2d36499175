/*
 * Lazily created shared holder for a settable list of MyFbVo.
 */
using System.Linq;
using System.Collections.Generic;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.VO.Passing;

namespace BralaVio.FightCorpse.Configs
{
    public class MyFbConfig
    {
        private static MyFbConfig _instance;

        public static MyFbConfig Instance
        {
            get { return _instance ?? (_instance=new MyFbConfig()); }
        }

        public List<MyFbVo> MyFbVos { get; set; }

        public MyFbVo GetOrderByDesFirst()
        {
            // Returns the entry with the highest MapId, or null when the list is null or empty;
            // among equal top MapIds the earliest wins, since OrderByDescending is stable.
            return MyFbVos == null || !MyFbVos.Any() ? null : MyFbVos.OrderByDescending(a => a.MapId).First();
        }
    }
}
