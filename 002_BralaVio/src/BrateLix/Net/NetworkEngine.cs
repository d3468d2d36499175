namespace BrateLix.Net
{
    /// <summary>
    /// The HTTP side of the server. The server is the local one, so an action is the number of
    /// the command it asks for ("15500"), and the reply comes through NetManager like any other.
    /// </summary>
    public class NetworkEngine
    {
        public void GetData(string action)
        {
            NetManager.Instance.SendData(ushort.Parse(action), null);
        }
    }
}
