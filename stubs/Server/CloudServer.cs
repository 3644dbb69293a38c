// Stand-in for the cloud service and for the device's setup service: answers the app's form POSTs on
// 127.0.0.1, with its users from users.json and its state in memory.
namespace Server
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.Json.Nodes;
    using System.Web;

    public class CloudServer
    {
        public JsonArray users = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json"))).AsArray();
        public string ssid;
        public string deviceUser;

        HttpListener listener = new HttpListener();

        public CloudServer(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
        }

        public void Run()
        {
            while (listener.IsListening)
            {
                Answer(listener.GetContext());
            }
        }

        public void Stop()
        {
            listener.Close();
        }

        void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            Console.WriteLine(path + " " + string.Join(" ", form.AllKeys.Select(key => key + "=" + form[key])));
            var user = users.FirstOrDefault(u => (string)u["email"] == (form["email"] ?? form["user"]));
            var reply = new JsonObject { ["response"] = "success" };
            switch (path)
            {
                case "login":
                    if (user == null || (string)user["password"] != form["password"])
                    {
                        reply["response"] = "not found";
                        break;
                    }
                    foreach (var key in new[] { "valve", "mute", "testTime" })
                    {
                        reply[key] = (string)user[key];
                    }
                    break;
                case "pairread":
                    if (user == null || !(bool)user["paired"])
                    {
                        reply["response"] = "not paired";
                    }
                    break;
                case "valve":
                    user?["valve"] = form["open"];
                    break;
                case "schedule":
                    user?["schedule"] = form["schedule"];
                    break;
                case "ssid":
                    if (string.IsNullOrEmpty(form["ssid"]))
                    {
                        reply["response"] = "failed";
                        break;
                    }
                    ssid = form["ssid"];
                    break;
                case "user":
                    deviceUser = form["user"];
                    break;
                case "restart":
                    if (ssid != null && deviceUser == form["user"])
                    {
                        user?["paired"] = true;
                    }
                    break;
                default:
                    context.Response.StatusCode = 404;
                    reply["response"] = "not found";
                    break;
            }
            var body = Encoding.UTF8.GetBytes(reply.ToJsonString());
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }
}
