// Stand-in for the game's servers, which are not in this tree: the gate server (GameLanguageIP.urlGate, /Jinx/gateSv),
// the game server (EncryptServiceImpl.UrlGameServer: /Jinx/servlet/*, /Jinx/EventServlet/*), the statistics endpoint
// (GameLanguageIP.urlStatisticsSelf), the download server (EncryptServiceImpl.UrlDownServer()) and the country lookup's
// two services (part 4, JinxServerStandIn.Location.cs), all on one
// minimal HTTP/1.1 listener on this machine's loopback. A test or the host starts and stops it explicitly; Start points
// the game's settings (JINX_* environment variables) at it. The gate names the game server "localhost" and this port:
// the game takes its own placeholder address 127.0.0.1 as "no game server known yet" and asks the gate first.
// Requests the client signs are checked with the client's own signer (SVJiaMiTool); a bad signature gets the answer
// the client treats as a tampered (cheat) client. Unknown paths answer 404, unknown commands and malformed requests 400.

namespace JinxServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Security.Cryptography;
    using System.Threading.Tasks;

    public static partial class JinxServerStandIn
    {
        static readonly object state = new object();
        static TcpListener listener, listener6;
        static int port;
        static string downFolder;

        public static string BaseUrl { get; private set; }

        // port 0 = a free port, the first time; started again in the same process, the servers keep their address, which
        // the game read from the settings at its start. dataFolder (optional) keeps the accounts and their saves between starts;
        // downloadFolder (optional) holds the files the download server serves under /www_jinx/.
        public static string Start(int port = 0, string dataFolder = null, string downloadFolder = null)
        {
            Stop();
            if (port == 0) port = JinxServerStandIn.port;
            lock (state) { Reset(dataFolder); }
            downFolder = downloadFolder;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            JinxServerStandIn.port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                listener6 = new TcpListener(IPAddress.IPv6Loopback, JinxServerStandIn.port);   // "localhost" may resolve to ::1
                listener6.Start();
            }
            catch (SocketException) { listener6 = null; }
            _ = Accept(listener);
            if (listener6 != null) _ = Accept(listener6);

            BaseUrl = "http://127.0.0.1:" + JinxServerStandIn.port;
            Environment.SetEnvironmentVariable("JINX_GATE_URL", BaseUrl + "/Jinx/gateSv");
            Environment.SetEnvironmentVariable("JINX_GAME_SERVER_URL", BaseUrl);
            Environment.SetEnvironmentVariable("JINX_STATS_URL", BaseUrl + "/Jinx/statistics");
            Environment.SetEnvironmentVariable("JINX_DOWN_URL", BaseUrl + "/");
            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", BaseUrl + "/checkip/");
            Environment.SetEnvironmentVariable("JINX_IPINFO_URL", BaseUrl + "/ipinfo/");
            return BaseUrl;
        }

        public static void Stop()
        {
            listener?.Stop();
            listener6?.Stop();
            listener = listener6 = null;
        }

        static async Task Accept(TcpListener on)
        {
            while (true)
            {
                TcpClient client;
                try { client = await on.AcceptTcpClientAsync().ConfigureAwait(false); }
                catch (Exception) { return; }   // stopped
                _ = Task.Run(() => Serve(client));
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = new BufferedStream(client.GetStream());
                    string[] head = ReadHead(stream);
                    string[] requestLine = head[0].Split(' ');
                    int length = 0;
                    foreach (string line in head)
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                    byte[] body = new byte[length];
                    for (int read = 0, n; read < length; read += n)
                        if ((n = stream.Read(body, read, length - read)) <= 0) throw new IOException("request cut short");

                    string target = requestLine[1];
                    int query = target.IndexOf('?');
                    string path = query < 0 ? target : target.Substring(0, query);
                    var form = ParseForm(query < 0 ? "" : target.Substring(query + 1));
                    foreach (var pair in ParseForm(Encoding.UTF8.GetString(body))) form[pair.Key] = pair.Value;

                    int status;
                    byte[] answer;
                    try { answer = Answer(requestLine[0], path, form, ((IPEndPoint)client.Client.RemoteEndPoint).Address, out status); }
                    catch (Exception) { status = 400; answer = null; }   // malformed parameters
                    Respond(stream, status, answer ?? Array.Empty<byte>());
                }
                catch (IOException) { }
            }
        }

        static string[] ReadHead(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n') break;
            }
            if (b < 0) throw new IOException("connection closed");
            return Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n");
        }

        static Dictionary<string, string> ParseForm(string text)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static void Respond(Stream stream, int status, byte[] body)
        {
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request";
            string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        static byte[] Answer(string method, string path, Dictionary<string, string> form, IPAddress caller, out int status)
        {
            status = 200;
            string located;
            lock (state) { located = Location(method, path, caller); }
            if (located != null) return Encoding.UTF8.GetBytes(located);
            if (method == "GET" && path.StartsWith("/www_jinx/"))
            {
                string file = downFolder == null ? null : System.IO.Path.GetFullPath(System.IO.Path.Combine(downFolder, WebUtility.UrlDecode(path).TrimStart('/')));
                if (file != null && file.StartsWith(System.IO.Path.GetFullPath(downFolder)) && File.Exists(file)) return File.ReadAllBytes(file);
                status = 404;
                return null;
            }
            Func<Dictionary<string, string>, string> handler;
            if (method != "POST" || !Routes.TryGetValue(path, out handler))
            {
                status = 404;
                return null;
            }
            if (Signed.Contains(path) || form.ContainsKey("sign") || (path == "/Jinx/gateSv" && SignedCommands.Contains(Field(form, "cmd"))))
            {
                if (!SignatureHolds(form)) return Encoding.UTF8.GetBytes("{\"status\":\"0\",\"message\":\"sign error\"}");
            }
            string text;
            lock (state) { text = handler(form); }
            if (text == null) status = 400;
            return text == null ? null : Encoding.UTF8.GetBytes(text);
        }

        // The secret the client signs and encrypts with (SVJiaMiTool, SecretKeyFactory).
        const string Secret = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
        static readonly byte[] DesKey = Encoding.ASCII.GetBytes(Secret.Substring(0, 8));

        // sign = HMAC-SHA256 (lower-case hex) of the other fields sorted by name, as name=value&...
        static bool SignatureHolds(Dictionary<string, string> form)
        {
            string sign;
            if (!form.TryGetValue("sign", out sign)) return false;
            var names = new List<string>(form.Keys);
            names.Remove("sign");
            names.Sort(string.CompareOrdinal);
            var text = new StringBuilder();
            foreach (string name in names) text.Append(text.Length > 0 ? "&" : "").Append(name).Append('=').Append(form[name]);
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Secret)))
                return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()))).ToLowerInvariant() == sign;
        }

        // the DES text (Base64) the client and the server exchange
        static string DesEncode(string text)
        {
            using (DES des = DES.Create())
                return Convert.ToBase64String(des.CreateEncryptor(DesKey, DesKey).TransformFinalBlock(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text)));
        }

        static string DesDecode(string base64)
        {
            byte[] bytes = Convert.FromBase64String(base64);
            using (DES des = DES.Create())
                return Encoding.UTF8.GetString(des.CreateDecryptor(DesKey, DesKey).TransformFinalBlock(bytes, 0, bytes.Length));
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }
    }
}
