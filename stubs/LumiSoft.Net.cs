// Stand-in for LumiSoft.Net's DNS client: no registry here serves LumiSoft.Net, so it hands on to
// System.Net.Dns. A name that doesn't resolve gives no addresses; a lookup that fails otherwise throws.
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
