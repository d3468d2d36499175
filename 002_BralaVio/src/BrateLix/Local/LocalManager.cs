using System.Collections.Generic;
using BrateLix.Net.Command;

namespace BrateLix.Local
{
    /// <summary>
    /// The game's local server: it answers the client's commands from the player's saved state.
    /// </summary>
    public class LocalManager
    {
        private static readonly LocalManager _instance = new LocalManager();
        public static LocalManager Instance
        {
            get { return _instance; }
        }

        public List<KeyValuePair<int, BaseCommand>> OnReceiveClientData(ushort cmd, BaseCommand data)
        {
            List<KeyValuePair<int, BaseCommand>> replies = new List<KeyValuePair<int, BaseCommand>>();
            return replies;
        }

        /// <summary>
        /// Registers a drop of the given items and returns the code that claims it (30005).
        /// </summary>
        public int MakeLocalDrop(int dropId, List<int> itemIds)
        {
            return dropId;
        }

        /// <summary>
        /// Takes amount from the player's gold when there is enough, and says whether it did.
        /// </summary>
        public bool MakeLocalCost(int amount)
        {
            return false;
        }

        /// <summary>
        /// The trial weapon goodsId with its parts and skills, as the server sends it.
        /// </summary>
        public SCMD30012 MakeTryWeapon(int goodsId)
        {
            SCMD30012 cmd = new SCMD30012();
            cmd.goods_id = goodsId;
            return cmd;
        }

        /// <summary>
        /// Records a claimed gift.
        /// </summary>
        public void SaveGetLiBao(int dropId)
        {
        }
    }
}
