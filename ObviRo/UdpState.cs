using System.Net;
using System.Net.Sockets;

namespace ObviRo
{
    /// <summary>
    /// The state handed to UdpClient.BeginReceive: the client that receives and the end point it
    /// listens to, so the receive callback can finish the call.
    /// </summary>
    class UdpState
    {
        public UdpClient u;
        public IPEndPoint e;
    }
}
