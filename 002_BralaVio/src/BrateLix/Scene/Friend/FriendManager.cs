using System.Collections.Generic;
using BrateLix.Scene.VO.Friend;

namespace BrateLix.Scene.Friend
{
    /// <summary>
    /// 好友管理: the friend requests the player has received.
    /// </summary>
    public class FriendManager
    {
        private static readonly FriendManager _instance = new FriendManager();
        public static FriendManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 好友申请列表, keyed by friend id; state 0 is a request not answered yet.
        /// </summary>
        public Dictionary<int, FriendVO> applyList = new Dictionary<int, FriendVO>();
    }
}
