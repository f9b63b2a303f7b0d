// Stand-in for the game's web server, which is not available here. It answers the form posts
// (application/x-www-form-urlencoded) that the game sends through Unity's WWW/WWWForm:
//   RandUpdataM.php                upload a ranking entry (keeps each device's fewest steps per cube),
//                                  or with "Max": {"score"} of this device's best, else -1
//   GetLastRankM.php               {"score"} of the entry at "rank" (1-based), else E
//   RankingDownloadM.php           {"name","score","rank","message","id"} at "rank", else E
//   RankingDownload_CountM.php     number of entries for the cube, or with "nRank": {"rank"}, else -1
//   StepsDownloadM.php             {"state","steps"} or {"prcode","tid","eid","fangle","steps"} by "id", else E
//   HelpRandUpdata.php             upload a cube that asks for help (same id series as the rankings)
//   HelpRankingDownload_Count.php  number of help cubes for the cube
//   HelpRankingDownload.php        {"name","message","id"} of the "list"-th (1-based) help cube, else E
// Any other path answers 404. Requests are routed on the path's file name whatever the host, so the
// game can reach it through http_proxy=http://127.0.0.1:PORT.
// Start: dotnet run --project stubs/GameServer -- PORT [STORE.json]
// (with STORE.json the uploads are kept there across restarts; without it, in memory only).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

public class Entry
{
    public int Id { get; set; }
    public bool Help { get; set; }
    public Dictionary<string, string> Fields { get; set; }
}

public class Store
{
    public int NextId { get; set; } = 1;
    public List<Entry> Entries { get; set; } = new List<Entry>();
}

public static class Program
{
    static readonly object gate = new object();
    static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };
    static Store store = new Store();
    static string storeFile;

    public static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: GameServer PORT [STORE.json]");
            return 1;
        }
        if (args.Length > 1)
        {
            storeFile = args[1];
            if (File.Exists(storeFile))
            {
                store = JsonSerializer.Deserialize<Store>(File.ReadAllText(storeFile));
            }
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 10000;
                byte[] buffer = new byte[8192];
                MemoryStream received = new MemoryStream();
                int headerEnd = -1;
                while (headerEnd < 0)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n == 0)
                    {
                        return;
                    }
                    received.Write(buffer, 0, n);
                    headerEnd = HeaderEnd(received.GetBuffer(), (int)received.Length);
                }

                string[] lines = Encoding.ASCII.GetString(received.GetBuffer(), 0, headerEnd).Split("\r\n");
                string[] request = lines[0].Split(' ');
                if (request.Length != 3)
                {
                    Console.WriteLine("bad request line: " + lines[0]);
                    Respond(stream, 400, "Bad Request", "");
                    return;
                }
                int length = 0;
                bool expectContinue = false;
                for (int i = 1; i < lines.Length; i++)
                {
                    int colon = lines[i].IndexOf(':');
                    if (colon < 0)
                    {
                        continue;
                    }
                    string name = lines[i].Substring(0, colon).Trim().ToLowerInvariant();
                    string value = lines[i].Substring(colon + 1).Trim();
                    if (name == "content-length" && (!int.TryParse(value, out length) || length < 0))
                    {
                        length = 0;
                    }
                    if (name == "expect" && value.ToLowerInvariant() == "100-continue")
                    {
                        expectContinue = true;
                    }
                }

                MemoryStream body = new MemoryStream();
                body.Write(received.GetBuffer(), headerEnd + 4, (int)received.Length - headerEnd - 4);
                if (expectContinue && body.Length < length)
                {
                    byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    stream.Write(cont, 0, cont.Length);
                }
                while (body.Length < length)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n == 0)
                    {
                        break;
                    }
                    body.Write(buffer, 0, n);
                }
                string text = Encoding.UTF8.GetString(body.GetBuffer(), 0, (int)Math.Min(body.Length, length));

                string answer;
                lock (gate)
                {
                    answer = Answer(FileName(request[1]), ParseForm(text));
                }
                Console.WriteLine(request[0] + " " + request[1] + " -> " + (answer == null ? "404" : "200 " + answer));
                if (answer == null)
                {
                    Respond(stream, 404, "Not Found", "Not Found");
                }
                else
                {
                    Respond(stream, 200, "OK", answer);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection failed: " + e.Message);
            }
        }
    }

    static int HeaderEnd(byte[] data, int count)
    {
        for (int i = 0; i + 3 < count; i++)
        {
            if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n')
            {
                return i;
            }
        }
        return -1;
    }

    // "http://host/Unity/X.php?q" and "/Unity/X.php" both give "X.php".
    static string FileName(string target)
    {
        string path = target;
        int scheme = path.IndexOf("://");
        if (scheme >= 0)
        {
            int slash = path.IndexOf('/', scheme + 3);
            path = slash < 0 ? "/" : path.Substring(slash);
        }
        int query = path.IndexOfAny(new[] { '?', '#' });
        if (query >= 0)
        {
            path = path.Substring(0, query);
        }
        return path.Substring(path.LastIndexOf('/') + 1);
    }

    static Dictionary<string, string> ParseForm(string text)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }

    static void Respond(NetworkStream stream, int status, string reason, string body)
    {
        byte[] content = Encoding.UTF8.GetBytes(body);
        string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
            + "Content-Type: text/plain; charset=utf-8\r\n"
            + "Content-Length: " + content.Length + "\r\n"
            + "Connection: close\r\n\r\n";
        byte[] headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(content, 0, content.Length);
    }

    // Returns the answer text, or null for an unknown path. Called under the lock.
    static string Answer(string file, Dictionary<string, string> form)
    {
        string cubecode = Get(form, "cubecode");
        switch (file)
        {
            case "RandUpdataM.php":
            {
                Entry own = Ranked(cubecode).FirstOrDefault(e => Get(e.Fields, "userkey") == Get(form, "userkey"));
                if (form.ContainsKey("Max"))
                {
                    return own == null ? "-1" : Json("score", Get(own.Fields, "score"));
                }
                int score;
                if (!int.TryParse(Get(form, "score"), out score))
                {
                    return "E";
                }
                if (own != null && Score(own) <= score)
                {
                    return own.Id.ToString();
                }
                if (own != null)
                {
                    store.Entries.Remove(own);
                }
                return Add(false, form).ToString();
            }
            case "GetLastRankM.php":
            {
                Entry e = Nth(Ranked(cubecode), Get(form, "rank"));
                return e == null ? "E" : Json("score", Get(e.Fields, "score"));
            }
            case "RankingDownloadM.php":
            {
                Entry e = Nth(Ranked(cubecode), Get(form, "rank"));
                return e == null ? "E" : Json("name", Get(e.Fields, "name"), "score", Get(e.Fields, "score"),
                    "rank", Get(form, "rank").Trim(), "message", Get(e.Fields, "message"), "id", e.Id.ToString());
            }
            case "RankingDownload_CountM.php":
            {
                List<Entry> ranked = Ranked(cubecode);
                if (!form.ContainsKey("nRank"))
                {
                    return ranked.Count.ToString();
                }
                int index = ranked.FindIndex(e => Get(e.Fields, "userkey") == Get(form, "userkey"));
                return index < 0 ? "-1" : Json("rank", (index + 1).ToString());
            }
            case "StepsDownloadM.php":
            {
                Entry e = store.Entries.FirstOrDefault(x => x.Id.ToString() == Get(form, "id").Trim());
                if (e == null)
                {
                    return "E";
                }
                if (e.Help)
                {
                    return Json("prcode", Get(e.Fields, "prcode"), "tid", Get(e.Fields, "tid"), "eid", Get(e.Fields, "eid"),
                        "fangle", Get(e.Fields, "fangle"), "steps", Get(e.Fields, "steps"));
                }
                return Json("state", Get(e.Fields, "state"), "steps", Get(e.Fields, "steps"));
            }
            case "HelpRandUpdata.php":
                return Add(true, form).ToString();
            case "HelpRankingDownload_Count.php":
                return Helps(cubecode).Count.ToString();
            case "HelpRankingDownload.php":
            {
                Entry e = Nth(Helps(cubecode), Get(form, "list"));
                return e == null ? "E" : Json("name", Get(e.Fields, "name"), "message", Get(e.Fields, "message"), "id", e.Id.ToString());
            }
            default:
                return null;
        }
    }

    static string Get(Dictionary<string, string> fields, string key)
    {
        string value;
        return fields.TryGetValue(key, out value) ? value : "";
    }

    static int Score(Entry e)
    {
        return int.Parse(Get(e.Fields, "score"));
    }

    // Ranking entries of a cube, fewest steps first, ties by earlier upload (lower id).
    static List<Entry> Ranked(string cubecode)
    {
        return store.Entries.Where(e => !e.Help && Get(e.Fields, "cubecode") == cubecode)
            .OrderBy(Score).ThenBy(e => e.Id).ToList();
    }

    // Help cubes of a cube in upload order.
    static List<Entry> Helps(string cubecode)
    {
        return store.Entries.Where(e => e.Help && Get(e.Fields, "cubecode") == cubecode).OrderBy(e => e.Id).ToList();
    }

    // The 1-based position'th entry, or null.
    static Entry Nth(List<Entry> list, string position)
    {
        int n;
        if (!int.TryParse(position, out n) || n < 1 || n > list.Count)
        {
            return null;
        }
        return list[n - 1];
    }

    static int Add(bool help, Dictionary<string, string> form)
    {
        Entry entry = new Entry { Id = store.NextId++, Help = help, Fields = form };
        store.Entries.Add(entry);
        if (storeFile != null)
        {
            File.WriteAllText(storeFile, JsonSerializer.Serialize(store, new JsonSerializerOptions(jsonOptions) { WriteIndented = true }));
        }
        return entry.Id;
    }

    static string Json(params string[] pairs)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            data[pairs[i]] = pairs[i + 1];
        }
        return JsonSerializer.Serialize(data, jsonOptions);
    }
}
