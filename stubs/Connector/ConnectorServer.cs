// Stand-in for the connector, the maker's server: the calls the add-in makes, answered from memory on
// HttpListener. Users come from the command line; each call is printed with what it did.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Connector
{
    public class ConnectorServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> users;
        private readonly string newestVersion;
        private readonly TextWriter output;
        private readonly Random random = new Random();
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> oneTimePasswords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> reservations = new Dictionary<string, string>();
        private readonly string baseUrl;
        private int lastReservation;

        public ConnectorServer(string url, IEnumerable<string> users, string newestVersion, TextWriter output)
        {
            baseUrl = url.TrimEnd('/') + "/";
            this.users = new HashSet<string>(users, StringComparer.OrdinalIgnoreCase);
            this.newestVersion = newestVersion;
            this.output = output;
            listener.Prefixes.Add(baseUrl);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
            Print($"connector listening on {baseUrl}, users: {string.Join(", ", users)}, newest plugin version: {newestVersion}");
        }

        public void Stop() => listener.Close();

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }
            lock (tokens)
            {
                Handle(context);
            }
        }

        private void Print(string line)
        {
            lock (output)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            var header = ParseObject(request.Headers["Authorization"]);
            string user = (string)header?["username"];
            bool signedIn = user != null && tokens.TryGetValue(user, out string token) && token == (string)header["jwt"];
            int status;
            string reply = string.Empty;
            string newToken = null;
            string attachment = null;
            string did;

            if (request.HttpMethod == "GET" && (path == "api/auth/verifyJwt" || path == "api/auth/verifyJwtWithoutTwoStepAuth"))
            {
                if (user == null || !users.Contains(user))
                {
                    status = 401;
                    did = $"unknown user {user}";
                }
                else if (signedIn)
                {
                    status = 200;
                    newToken = IssueToken(user);
                    did = $"token of {user} is valid, renewed";
                }
                else if (path == "api/auth/verifyJwt")
                {
                    status = 201;
                    string password = random.Next(10000).ToString("D4");
                    oneTimePasswords[user] = password;
                    did = $"no valid token for {user}; one-time password for {user}: {password}";
                }
                else
                {
                    status = 401;
                    did = $"no valid token for {user}";
                }
            }
            else if (request.HttpMethod == "POST" && path == "api/auth/verifyTwoWayAuth")
            {
                var twoWayAuth = ParseObject(body);
                string name = (string)twoWayAuth?["userName"];
                if (name != null && oneTimePasswords.TryGetValue(name, out string expected) && expected == (string)twoWayAuth["oneTimePassword"])
                {
                    oneTimePasswords.Remove(name);
                    status = 201;
                    newToken = IssueToken(name);
                    did = $"one-time password of {name} accepted, token issued";
                }
                else
                {
                    status = 401;
                    did = $"one-time password of {name} refused";
                }
            }
            else if (request.HttpMethod == "GET" && path == "api/plugin/version")
            {
                status = 200;
                reply = newestVersion;
                did = $"newest plugin version {newestVersion}";
            }
            else if (request.HttpMethod == "GET" && path == "downloadFile/SetupQuaroTro.msi")
            {
                status = 200;
                // No real installer here: the body only names the version it stands for.
                reply = $"QuaroTro setup {newestVersion}";
                attachment = "SetupQuaroTro.msi";
                did = $"installer of plugin version {newestVersion} sent";
            }
            else if (!signedIn)
            {
                status = 401;
                did = $"no valid token for {user}";
            }
            else if (request.HttpMethod == "GET" && path == "api/reservations/generateTURL")
            {
                string id = (++lastReservation).ToString();
                var reservation = new JObject { ["turlId"] = id, ["turl"] = baseUrl + "j/" + id };
                reservations[id] = reservation.ToString();
                status = 200;
                reply = reservation.ToString();
                did = $"reservation {id} made for {user}: {reservation["turl"]}";
            }
            else if (request.HttpMethod == "PUT" && path.StartsWith("api/reservations/updateReservation/"))
            {
                string id = path.Substring("api/reservations/updateReservation/".Length);
                status = reservations.ContainsKey(id) ? 200 : 404;
                if (status == 200)
                {
                    reservations[id] = ParseObject(body).ToString(Newtonsoft.Json.Formatting.None);
                }
                did = status == 200 ? $"reservation {id} updated: {reservations[id]}" : $"no reservation {id}";
            }
            else if (request.HttpMethod == "DELETE" && path.StartsWith("api/reservations/"))
            {
                string id = path.Substring("api/reservations/".Length);
                status = reservations.Remove(id) ? 200 : 404;
                did = status == 200 ? $"reservation {id} deleted" : $"no reservation {id}";
            }
            else
            {
                status = 404;
                did = "no such call";
            }

            Print($"{request.HttpMethod} /{path} -> {status}: {did}");
            if (newToken != null)
            {
                context.Response.AddHeader("Authorization", newToken);
            }
            if (attachment != null)
            {
                context.Response.AddHeader("Content-Disposition", "attachment; filename=" + attachment);
            }
            context.Response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = attachment != null ? "application/octet-stream" : reply.StartsWith("{") ? "application/json" : "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private string IssueToken(string user)
        {
            return tokens[user] = Guid.NewGuid().ToString("N");
        }

        private static JObject ParseObject(string json)
        {
            return string.IsNullOrEmpty(json) ? null : JObject.Parse(json);
        }
    }
}
