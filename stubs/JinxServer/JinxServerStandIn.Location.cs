// Stand-in for the two outside services the country lookup names (UserLocationUtil), on the same listener: the address
// echo (JINX_CHECKIP_URL, as checkip.amazonaws.com: GET answers the caller's address) and the address-to-country lookup
// (JINX_IPINFO_URL, as ipinfo.io: GET <address>/json). This machine has no address-to-country data: an address's country
// is unknown unless a test registers it; a loopback or private address is answered as ipinfo.io answers one ("bogon").

namespace JinxServer
{
    using System.Collections.Generic;
    using System.Net;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static partial class JinxServerStandIn
    {
        static Dictionary<string, string> countries = new Dictionary<string, string>();

        internal static void RegisterCountry(string address, string country) { lock (state) { countries[address] = country; } }

        // GET /checkip/ and /ipinfo/<address>/json; null for any other request
        static string Location(string method, string path, IPAddress caller)
        {
            if (method != "GET") return null;
            if (path.TrimEnd('/') == "/checkip") return (caller.IsIPv4MappedToIPv6 ? caller.MapToIPv4() : caller) + "\n";
            if (!path.StartsWith("/ipinfo/") || !path.EndsWith("/json")) return null;
            string address = path.Substring(8, path.Length - 13);
            var info = new JObject { ["ip"] = address };
            if (countries.TryGetValue(address, out string country)) info["country"] = country;
            else if (IPAddress.TryParse(address, out IPAddress ip) && IsPrivate(ip)) info["bogon"] = true;
            return info.ToString(Formatting.None);
        }

        static bool IsPrivate(IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes();
            return IPAddress.IsLoopback(ip) || b.Length == 4 && (b[0] == 10 || b[0] == 172 && b[1] >= 16 && b[1] < 32 || b[0] == 192 && b[1] == 168);
        }
    }
}
