using System;
using System.Collections.Generic;
using BrateLix.Local;
using BrateLix.Net.Command;
using BrateLix.Scene;

namespace BrateLix.Net
{
    /// <summary>
    /// Hands each command to the local server and raises its replies on a later frame, in the order
    /// they came, while StopReciveData is not set.
    /// </summary>
    public class NetManager
    {
        private static NetManager _instance;
        private static MainManager _mainManager;

        /// <summary>
        /// Replies are raised from the updates of the running MainManager.
        /// </summary>
        public static NetManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NetManager();
                }
                if (_mainManager != MainManager.Instance)
                {
                    _mainManager = MainManager.Instance;
                    _mainManager.OnUpdateDelegateEvent += _instance.Update;
                }
                return _instance;
            }
        }

        /// <summary>
        /// 公告轮询间隔(秒)
        /// </summary>
        public float NOTICE_TIME_INTVAL = 30f;

        public event Action<int, BaseCommand> OnReceiveServerData;

        public bool StopReciveData { get; set; }

        private Queue<KeyValuePair<int, BaseCommand>> _receiveQueue = new Queue<KeyValuePair<int, BaseCommand>>();

        public void SendData(ushort cmd, BaseCommand data)
        {
            foreach (KeyValuePair<int, BaseCommand> reply in LocalManager.Instance.OnReceiveClientData(cmd, data))
            {
                _receiveQueue.Enqueue(reply);
            }
        }

        private void Update()
        {
            int count = _receiveQueue.Count;
            while (count-- > 0 && !StopReciveData)
            {
                KeyValuePair<int, BaseCommand> reply = _receiveQueue.Dequeue();
                if (OnReceiveServerData != null)
                {
                    OnReceiveServerData(reply.Key, reply.Value);
                }
            }
        }
    }
}
