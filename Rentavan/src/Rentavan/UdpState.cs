/*
 * Holds a UdpClient and endpoint as asynchronous receive state.
 */
using System.Net;
using System.Net.Sockets;

namespace Rentavan
{
    class UdpState
    {
        public UdpClient u;
        public IPEndPoint e;
    }
}
