using BrateLix.Net;
using BrateLix.Net.Command;

namespace BrateLix.Scene
{
    /// <summary>
    /// Base of the data managers: they send through NetManager and get every server reply.
    /// </summary>
    public class BaseManager
    {
        public BaseManager()
        {
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
        }

        public void SendDataToServer(ushort cmd)
        {
            SendDataToServer(cmd, null);
        }

        public void SendDataToServer(ushort cmd, BaseCommand data)
        {
            NetManager.Instance.SendData(cmd, data);
        }

        public virtual void OnReceiveServerData(int cmd, BaseCommand data)
        {
        }
    }
}
