// Stand-in for the Solredex account web service and its file server, which are outside code and cannot be had here.
// It answers the three calls of Solredex.CC.AppStaticHelper.WebServices.AccountService (JSON over HTTP POST to
// <prefix>AccountService/<method>) from the accounts in accounts.json, keeps the friend cards in memory, and serves
// a blank placeholder PNG at each avatar, card and logo path that it hands out (<prefix>files/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Solredex.CC.Stubs
{
    public class AccountServer
    {
        private static readonly string[] imageKinds = { "Avator", "Card", "Logo" };
        private readonly List<JsonObject> accounts;
        private readonly byte[] blankImage;
        private readonly HashSet<(long, long)> friendCards = new HashSet<(long, long)>();
        private readonly HttpListener listener = new HttpListener();
        private string prefix;

        public AccountServer(string folder)
        {
            accounts = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "accounts.json"))).AsArray().Select(n => n.AsObject()).ToList();
            blankImage = File.ReadAllBytes(Path.Combine(folder, "Blank.png"));
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            new AccountServer(AppContext.BaseDirectory).Start(prefix);
            Console.WriteLine("Account server stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string prefix)
        {
            this.prefix = prefix;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "GET")
            {
                bool known = accounts.Any(a => imageKinds.Any(kind => path == "/files/" + kind + a["AccountID"] + ".png"));
                context.Response.StatusCode = known ? 200 : 404;
                if (known)
                {
                    context.Response.ContentType = "image/png";
                    context.Response.OutputStream.Write(blankImage);
                }
                return;
            }
            JsonNode request = JsonNode.Parse(context.Request.InputStream);
            JsonNode reply;
            switch (path)
            {
                case "/AccountService/SearchRegisteredAccount":
                    reply = Search(request);
                    break;
                case "/AccountService/GetAccountInfoByID":
                    JsonObject account = Find((long)request["friendID"]);
                    reply = account == null ? null : WithPaths(account);
                    break;
                case "/AccountService/AddFriendCard":
                    reply = AddFriendCard((long)request["accountID"], (long)request["friendID"]);
                    break;
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply == null ? "null" : reply.ToJsonString()));
        }

        private JsonObject Search(JsonNode request)
        {
            JsonNode where = request["searchWhere"];
            List<JsonObject> found = accounts.Where(a => Meets(a, "UserIdentity", request["userIdentity"])
                && Meets(a, "Sex", where?["Sex"]) && Meets(a, "PersonArea", where?["PersonArea"]) && Meets(a, "PersonCity", where?["PersonCity"])).ToList();
            int pageSize = (int)request["pageSize"];
            JsonArray page = new JsonArray(found.Skip((int)request["pageIndex"] * pageSize).Take(pageSize).Select(WithPaths).ToArray());
            return new JsonObject { ["Total"] = found.Count, ["Accounts"] = page };
        }

        // An empty or null condition is none.
        private static bool Meets(JsonObject account, string name, JsonNode condition)
        {
            string wanted = condition?.ToString();
            return string.IsNullOrEmpty(wanted) || wanted == account[name]?.ToString();
        }

        // 0: the card is recorded; 1: no such account; 2: already a friend of the caller.
        private JsonNode AddFriendCard(long accountID, long friendID)
        {
            if (Find(friendID) == null)
            {
                return 1;
            }
            return friendCards.Add((accountID, friendID)) ? 0 : 2;
        }

        private JsonObject Find(long accountID)
        {
            return accounts.FirstOrDefault(a => (long)a["AccountID"] == accountID);
        }

        private JsonNode WithPaths(JsonObject account)
        {
            JsonObject reply = account.DeepClone().AsObject();
            foreach (string kind in imageKinds)
            {
                reply[kind + "Path"] = prefix + "files/" + kind + account["AccountID"] + ".png";
            }
            return reply;
        }
    }
}
