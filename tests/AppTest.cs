/*
 * Base for the app tests. Each test instance starts a CloudServer on a free loopback port, runs it
 * on a pool thread and loads the scene against it; Dispose stops the server. Helpers run Host
 * commands, log in by typing the email and password and then invoking OnLogin, and read views, the
 * popup title or a server-side user. Parallel runs are off because Host, Engine and Manager keep
 * their state in statics.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text.Json.Nodes;
    using System.Threading.Tasks;
    using Example;
    using Server;
    using SYSATIX.Manager;
    using SYSATIX.ViewFramework;

    public class AppTest : IDisposable
    {
        protected CloudServer server;
        protected string url;

        public AppTest()
        {
            var port = FreePort();
            server = new CloudServer(port);
            Task.Run(server.Run);
            url = $"http://127.0.0.1:{port}/";
            Host.Load(url);
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Also gives tests an address where nothing listens, for cases where the server is
        /// unreachable.
        /// </summary>
        protected static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        protected static void Run(params string[] lines)
        {
            Array.ForEach(lines, Host.Run);
        }

        protected static void Login(string email, string password)
        {
            Run("LoginView.emailInput " + email, "LoginView.passwordInput " + password, "LoginView.OnLogin");
        }

        protected static T View<T>() where T : View
        {
            return Manager.UIManager.GetView<T>();
        }

        protected static bool Shown<T>() where T : View
        {
            return View<T>().gameObject.activeSelf;
        }

        protected static string Popup()
        {
            // Null while the popup is hidden; otherwise its title.
            return Shown<MessagePopupView>() ? View<MessagePopupView>().titleText.text : null;
        }

        protected JsonNode User(string email)
        {
            return server.users.First(user => (string)user["email"] == email);
        }
    }
}
