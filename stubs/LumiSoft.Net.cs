// Stand-in for LumiSoft.Net's DNS client: no registry here serves LumiSoft.Net, so it hands on to
// System.Net.Dns.
using System.Net;

namespace LumiSoft.Net.Dns.Client
{
    public class Dns_Client
    {
        public static IPAddress[] Resolve(string host)
        {
            return global::System.Net.Dns.GetHostAddresses(host);
        }
    }
}
