// Stand-in for the Amaranth10 ERP HTTP API, which can't be had here. It answers only the calls that
// RENSANEX.Database's AmaranthService makes, on http://127.0.0.1:<port>/ :
//   GET  /get_token/?url=/gw/gw050A02   token and date for a transaction-id
//   POST /gw/gw050A02                   login (signature header, Base64 loginId/password form)
//   POST /system/cmsCommon/00a0*        select, insert, update and delete of the six services,
//                                       signed with wehago-sign (HMAC-SHA256 keyed by the session hash)
// Inserted items are kept in memory per service. An item's first field is its key: an update
// replaces the other fields of the stored items with that key, a delete removes them.
// Usage: mono Amaranth.StandIn.exe <port> <loginId> <password>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Amaranth.StandIn
{
    static class Program
    {
        const string LoginPath = "/gw/gw050A02";

        // path -> (service, operation); the bulk-transfer service reads at 00a01006 and updates at 00a03006.
        static readonly Dictionary<string, Tuple<string, string>> Paths = new Dictionary<string, Tuple<string, string>>();
        static readonly Dictionary<string, List<JObject>> Stores = new Dictionary<string, List<JObject>>();
        static readonly Dictionary<string, string[]> Pending = new Dictionary<string, string[]>();   // transaction-id -> token, cur_date
        static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();      // auth token -> hash key
        static string user, password;

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Amaranth.StandIn.exe <port> <loginId> <password>");
                return 2;
            }
            string[] ops = { "SELECT", "INSERT", "UPDATE", "DELETE" };
            for (int svc = 1; svc <= 5; svc++)
                for (int op = 0; op < 4; op++)
                    Paths["/system/cmsCommon/00a0" + op + "00" + svc] = Tuple.Create("svc" + svc, ops[op]);
            Paths["/system/cmsCommon/00a01006"] = Tuple.Create("svc6", "SELECT");
            Paths["/system/cmsCommon/00a03006"] = Tuple.Create("svc6", "UPDATE");
            user = args[1];
            password = args[2];

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, new JObject { ["resultCode"] = 500, ["resultMsg"] = ex.Message }); }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath;
            string body;
            using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string tid = req.Headers["transaction-id"] ?? "";

            if (req.HttpMethod == "GET" && path.TrimEnd('/') == "/get_token")
            {
                string token = NewKey(), curDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                lock (Pending) Pending[tid] = new[] { token, curDate };
                Reply(ctx, 200, new JObject { ["cur_date"] = curDate, ["token"] = token, ["resultdata"] = "SUCCESS" });
                return;
            }
            if (req.HttpMethod == "POST" && path == LoginPath)
            {
                string[] issued;
                lock (Pending) Pending.TryGetValue(tid, out issued);
                if (issued == null || req.Headers["signature"] != Base64(SHA256.Create().ComputeHash(Utf8(issued[0] + issued[1] + tid + LoginPath))))
                {
                    Reply(ctx, 401, new JObject { ["resultCode"] = 401, ["resultMsg"] = "invalid signature" });
                    return;
                }
                var form = HttpUtility.ParseQueryString(body);
                if (FromBase64(form["loginId"]) != user || FromBase64(form["password"]) != password)
                {
                    Reply(ctx, 200, new JObject { ["resultCode"] = 1001, ["resultMsg"] = "아이디 또는 비밀번호가 일치하지 않습니다." });
                    return;
                }
                string authToken = NewKey(), hashKey = NewKey();
                lock (Sessions) Sessions[authToken] = hashKey;
                Reply(ctx, 200, new JObject
                {
                    ["resultCode"] = 200, ["resultMsg"] = "SUCCESS",
                    ["resultData"] = new JObject { ["sessionInfo"] = new JObject { ["auth_a_token"] = authToken, ["hash_key"] = hashKey } }
                });
                return;
            }
            Tuple<string, string> target;
            if (req.HttpMethod != "POST" || !Paths.TryGetValue(path, out target))
            {
                Reply(ctx, 404, new JObject { ["resultCode"] = 404, ["resultMsg"] = "unknown path " + path });
                return;
            }
            string bearer = (req.Headers["Authorization"] ?? "").Replace("Bearer ", ""), hash;
            lock (Sessions) Sessions.TryGetValue(bearer, out hash);
            if (hash == null || req.Headers["wehago-sign"] != Base64(new HMACSHA256(Utf8(hash)).ComputeHash(Utf8(bearer + tid + req.Headers["timestamp"] + path))))
            {
                Reply(ctx, 401, new JObject { ["resultCode"] = 401, ["resultMsg"] = "invalid wehago-sign" });
                return;
            }
            Reply(ctx, 200, Apply(target.Item1, target.Item2, JObject.Parse(body.Length == 0 ? "{}" : body)));
        }

        static JObject Apply(string service, string operation, JObject request)
        {
            List<JObject> store;
            lock (Stores)
            {
                if (!Stores.TryGetValue(service, out store)) Stores[service] = store = new List<JObject>();
                JArray result = new JArray();
                if (operation == "SELECT")
                {
                    int page = (int?)request["page"] ?? 1, size = (int?)request["pageRowCount"] ?? 0;
                    foreach (JObject item in size > 0 ? store.Skip((page - 1) * size).Take(size) : store) result.Add(item.DeepClone());
                }
                else
                {
                    foreach (JObject item in (request["items"] as JArray ?? new JArray()).OfType<JObject>())
                    {
                        JProperty key = item.Properties().FirstOrDefault();
                        Func<JObject, bool> sameKey = s => key != null && JToken.DeepEquals(s[key.Name], key.Value);
                        if (operation == "INSERT") store.Add((JObject)item.DeepClone());
                        else if (operation == "DELETE") store.RemoveAll(s => sameKey(s));
                        else foreach (JObject s in store.Where(sameKey)) s.Merge(item);
                        JObject done = (JObject)item.DeepClone();
                        done["RESULT"] = "S";
                        result.Add(done);
                    }
                }
                return new JObject { ["resultCode"] = 0, ["resultMsg"] = "SUCCESS", ["resultData"] = result };
            }
        }

        static void Reply(HttpListenerContext ctx, int status, JObject json)
        {
            byte[] bytes = Utf8(json.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s ?? ""); }
        static string Base64(byte[] b) { return Convert.ToBase64String(b); }
        static string FromBase64(string s) { try { return Encoding.UTF8.GetString(Convert.FromBase64String(s ?? "")); } catch (FormatException) { return null; } }
        static string NewKey() { return Guid.NewGuid().ToString("N"); }
    }
}
