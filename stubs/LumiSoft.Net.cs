// Stand-in for LumiSoft.Net's DNS client: no registry here serves LumiSoft.Net, so it hands on to
// System.Net.Dns. Where that lookup fails (its SocketException), Resolve gives no addresses.
using System.Net;
using System.Net.Sockets;

namespace LumiSoft.Net.Dns.Client
{
    public class Dns_Client
    {
        public static IPAddress[] Resolve(string host)
        {
            try
            {
                return global::System.Net.Dns.GetHostAddresses(host);
            }
            catch (SocketException)
            {
                return new IPAddress[0];
            }
        }
    }
}
