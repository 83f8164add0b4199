// CartStub: a stand-in for the carts and wall units, written from the Fleet Manager's side
// of the protocol (src/CheckinServer.cs, src/CartConfig.cs). It is NOT the carts' real client;
// it only checks in as the units given on its command line and answers /CCConfiguration/ and
// /CCParameters/ the way the Fleet Manager expects, from what it holds.
//
// CartStub.exe [--fm HOST:PORT] [--listen PORT[,PORT...]] [--interval SECONDS] UNIT...
//   UNIT: cart=NAME,STATUS,USER,CAPACITY,CYCLES,VOLTS[,CURRENT,TIMEREMAINING,CYCLEXTENDER,
//              CCCVER,ADAPTERVER,BATTSTARTDATE,HEARTBEAT,WARNTIME]
//         wall=NAME,USER,GROUP,USERID,HEIGHT,PIN,ACCESSCOUNT,USERHEIGHT,FLAGS
// stdin: stop NAME | start NAME | status NAME N | capacity NAME N
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

class Unit
{
    public bool Wall;
    public string[] F;      // cart: name,status,user,capacity,cycles,volts,current,timeRemaining,
                            //       cycleXtender,cccVer,adapterVer,battStartDate,heartbeat,warnTime
                            // wall: name,user,group,userid,height,pin,accessCount,userHeight,flags
    public bool Stopped;
    public string Name => F[0];
}

static class Program
{
    static readonly object Gate = new object();
    static readonly List<Unit> Units = new List<Unit>();
    static readonly Dictionary<string, string[]> Configs = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    static readonly string[] CartDefaults = { "", "", "", "", "", "", "1.0", "5:00", "0", "1.0", "1.0", "2024-01-01", "1", "30" };
    static string fmHost = "127.0.0.1", fmPort = "80";

    static int Main(string[] args)
    {
        var ports = new List<int> { 80, 1223 };
        double interval = 5;
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "--fm") { string v = args[++i]; int c = v.LastIndexOf(':'); if (c <= 0) throw new FormatException("--fm wants HOST:PORT"); fmHost = v.Substring(0, c); fmPort = int.Parse(v.Substring(c + 1)).ToString(); }
                else if (a == "--listen") ports = args[++i].Split(',').Select(int.Parse).ToList();
                else if (a == "--interval") interval = double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
                else if (a.StartsWith("cart="))
                {
                    var f = a.Substring(5).Split(',');
                    if (f.Length < 6 || f.Length > 14) throw new FormatException("cart= wants 6 to 14 fields: " + a);
                    Units.Add(new Unit { F = f.Concat(CartDefaults.Skip(f.Length)).ToArray() });
                }
                else if (a.StartsWith("wall="))
                {
                    var f = a.Substring(5).Split(',');
                    if (f.Length != 9) throw new FormatException("wall= wants 9 fields: " + a);
                    Units.Add(new Unit { Wall = true, F = f });
                }
                else throw new FormatException("unknown argument: " + a);
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine("usage: CartStub.exe [--fm HOST:PORT] [--listen PORT[,PORT...]] [--interval SECONDS] cart=...|wall=... ...");
            return 2;
        }

        foreach (int port in ports)
        {
            var listener = new TcpListener(IPAddress.IPv6Loopback, port);
            try { listener.Start(); }
            catch (SocketException e) { Console.Error.WriteLine("cannot listen on [::1]:" + port + ": " + e.Message); return 1; }
            Say("listening on [::1]:" + port);
            new Thread(() => { while (true) { var client = listener.AcceptTcpClient(); new Thread(() => Serve(client, port)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }
        new Thread(() => { while (true) { CheckInAll(); Thread.Sleep(TimeSpan.FromSeconds(interval)); } }) { IsBackground = true }.Start();

        string line;
        while ((line = Console.ReadLine()) != null) Command(line.Trim());
        Thread.Sleep(Timeout.Infinite);     // end of input is not the end of the stub
        return 0;
    }

    static void Say(string s) { lock (Console.Out) { Console.WriteLine(s); Console.Out.Flush(); } }

    static void Command(string line)
    {
        var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        lock (Gate)
        {
            Unit u = w.Length > 1 ? Units.FirstOrDefault(x => x.Name == w[1]) : null;
            int n = 0;
            if (u == null) Say(w.Length > 1 ? "no unit " + w[1] : "usage: stop|start NAME, status|capacity NAME N");
            else if (w[0] == "stop" && w.Length == 2) { u.Stopped = true; Say("stopped " + u.Name); }
            else if (w[0] == "start" && w.Length == 2) { u.Stopped = false; Say("started " + u.Name); }
            else if ((w[0] == "status" || w[0] == "capacity") && w.Length == 3 && !u.Wall && int.TryParse(w[2], out n))
            {
                u.F[w[0] == "status" ? 1 : 3] = n.ToString();
                Say(w[0] + " of " + u.Name + " is now " + n);
            }
            else Say("cannot do: " + line);
        }
    }

    static void CheckInAll()
    {
        List<string> texts;
        lock (Gate) texts = Units.Where(u => !u.Stopped).Select(u => (u.Wall ? "WallUnit&" : "Cart&") + string.Join("&", u.F)).ToList();
        foreach (string text in texts)
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create("http://" + fmHost + ":" + fmPort + "/Checkin/" + Encrypt(text, "changeme"));
                req.Proxy = null;
                req.Timeout = 5000;
                req.GetResponse().Close();
            }
            catch (Exception e) { Say("check-in of " + text.Split('&')[1] + " failed: " + e.Message); }
        }
    }

    static void Serve(TcpClient client, int port)
    {
        try
        {
            using (client)
            using (var stream = client.GetStream())
            {
                client.ReceiveTimeout = 10000;
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                string host = null, h;
                for (int i = 0; (h = reader.ReadLine()) != null && h != "" && i < 100; i++)
                    if (h.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = StripPort(h.Substring(5).Trim());
                string path = requestLine.Length > 1 ? requestLine[1] : "";
                if (host == null) host = "[::1]";
                int code = 200;
                string body = "";
                if (requestLine[0] == "GET" && path.StartsWith("/CCConfiguration/"))
                {
                    string text = null;
                    try { text = Decrypt(Uri.UnescapeDataString(path.Substring("/CCConfiguration/".Length)), "CHANGEME"); }
                    catch (Exception e) { code = 400; body = "bad configuration"; Say("bad CCConfiguration for " + host + " on port " + port + ": " + e.Message); }
                    if (text != null)
                    {
                        Say("CCConfiguration for " + host + " on port " + port + ": " + text);
                        var f = text.Split('&');
                        if (f.Length < 20) f = f.Concat(Enumerable.Repeat("", 20 - f.Length)).ToArray();
                        lock (Gate) Configs[host] = f;
                    }
                }
                else if (requestLine[0] == "GET" && path.StartsWith("/CCParameters/"))
                {
                    Say("CCParameters for " + host + " on port " + port);
                    body = Encrypt(Parameters(host), "changeme");
                }
                else { code = 404; body = "not found"; }
                byte[] b = Encoding.ASCII.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (code == 200 ? "200 OK" : code == 400 ? "400 Bad Request" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(b, 0, b.Length);
            }
        }
        catch (Exception e) { Say("request on port " + port + " failed: " + e.Message); }
    }

    static string StripPort(string host)
    {
        if (host.StartsWith("[")) { int e = host.IndexOf(']'); return e > 0 ? host.Substring(0, e + 1) : host; }
        int c = host.LastIndexOf(':');
        return c >= 0 ? host.Substring(0, c) : host;
    }

    // the 33 fields the Fleet Manager's loadParaButton_Click reads, and an empty 34th that takes the
    // NULs its Decrypt leaves after the text
    static string Parameters(string host)
    {
        var p = Enumerable.Repeat("", 34).ToArray();
        p[0] = host;
        lock (Gate)
        {
            Unit cart = Units.FirstOrDefault(u => !u.Wall && string.Equals(u.Name, host, StringComparison.OrdinalIgnoreCase));
            if (Configs.TryGetValue(host, out string[] cfg))
            {
                for (int i = 1; i <= 15; i++) p[i] = cfg[i];
                p[17] = cfg[16]; p[30] = cfg[17]; p[31] = cfg[18]; p[32] = cfg[19].TrimEnd(',');
            }
            else
            {
                p[3] = cart?.F[8] ?? "";
                // the battery date as the configuration carries it (CartConfig sends it as MMM-dd-yy)
                p[4] = cart != null && DateTime.TryParse(cart.F[11], out DateTime battery) ? battery.ToString("MMM-dd-yy") : "";
                p[6] = fmHost; p[32] = fmPort;
            }
            if (cart != null)
            {
                var f = cart.F;     // status, user, capacity, cycles, volts, current, time remaining, versions, heartbeat, warn time
                p[16] = f[1];
                string[] rest = { f[2], f[3], f[4], f[5], f[6], f[7], f[9], f[10], f[12], f[13] };
                for (int i = 0; i < rest.Length; i++) p[18 + i] = rest[i];
            }
        }
        return string.Join("&", p);
    }

    static string Encrypt(string text, string key)
    {
        byte[] k = Encoding.ASCII.GetBytes(key), input = Encoding.UTF8.GetBytes(text);
        using (var des = new DESCryptoServiceProvider { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
        using (var enc = des.CreateEncryptor(k, k))
            return Convert.ToBase64String(enc.TransformFinalBlock(input, 0, input.Length));
    }

    static string Decrypt(string base64, string key)
    {
        byte[] k = Encoding.ASCII.GetBytes(key), input = Convert.FromBase64String(base64);
        using (var des = new DESCryptoServiceProvider { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
        using (var dec = des.CreateDecryptor(k, k))
            return Encoding.UTF8.GetString(dec.TransformFinalBlock(input, 0, input.Length));
    }
}
