/*
 * Walks through device setup after a login that ends in the "Connect your device" popup: three
 * info-view pages, then a finish step that posts Wi-Fi, user and restart to the device URL. The
 * tests check pairing and the next login, refused or unreachable devices, device replies that fail
 * to parse, and how Android and iPhone get the network name.
 */
namespace Tests
{
    using System;
    using System.Net;
    using System.Threading.Tasks;
    using Example;
    using SYSATIX.Manager;
    using SYSATIX.ViewFramework;
    using Xunit;

    public class SetupTests : AppTest
    {
        static void StartSetup()
        {
            Login("bob@example.com", "bob123");
            Assert.Equal("Connect your device", Popup());
            // Dismissing the popup is expected to open InfoView.
            Run("MessagePopupView.OnOkey");
        }

        static int Page()
        {
            // Index of the first active page, or -1 if none is active.
            return Array.FindIndex(View<InfoView>().pages, page => page.activeSelf);
        }

        [Fact]
        public void SetupPairsTheDeviceAndTheNextLoginGoesHome()
        {
            StartSetup();
            Assert.True(Shown<InfoView>());
            // Going to page 2 and back again should leave page 1 shown.
            Run("InfoView.wifiInput HomeNet", "InfoView.OnNextPage 1", "InfoView.passwordInput secret", "InfoView.OnNextPage 2", "InfoView.OnBack");
            Assert.Equal(1, Page());
            Run("InfoView.OnNextPage 2", "InfoView.OnFinishPage");
            Assert.True(Shown<HomeView>());
            Assert.False(Shown<InfoView>());
            // The same server plays the device, so the stored ssid is read from it.
            Assert.Equal("HomeNet", server.ssid);
            // Reloading keeps the server, whose restart handler marked the user paired, so this
            // login should go straight home.
            Host.Load(url);
            Login("bob@example.com", "bob123");
            Assert.True(Shown<HomeView>());
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("HomeNet", false)]
        public void RefusedOrUnreachableDeviceGoesBackToTheFirstPage(string wifi, bool deviceUp)
        {
            // Either an empty network name, which the server's ssid handler answers with "failed",
            // or a device URL where nothing listens. Both must end with an Error popup on page 0
            // and the user still unpaired.
            if (!deviceUp)
            {
                Manager.WebApiManager.deviceUrl = $"http://127.0.0.1:{FreePort()}/";
            }
            StartSetup();
            Run("InfoView.wifiInput " + wifi, "InfoView.OnNextPage 1", "InfoView.OnNextPage 2", "InfoView.OnFinishPage");
            Assert.Equal("Error", Popup());
            Assert.Equal(0, Page());
            Assert.False(Shown<LoadingView>());
            Assert.False((bool)User("bob@example.com")["paired"]);
        }

        [Theory]
        [InlineData("", "Error in setting wifi credentials")]
        [InlineData("/ssid", "Error in setting user credentials")]
        public void DeviceReplyThatDoesNotParseShowsError(string parsedPath, string message)
        {
            var device = new HttpListener();
            // The assignment sets deviceUrl and also yields it, so the app and this listener share
            // one free port.
            device.Prefixes.Add(Manager.WebApiManager.deviceUrl = $"http://127.0.0.1:{FreePort()}/");
            device.Start();
            Task.Run(() =>
            {
                while (device.IsListening)
                {
                    var context = device.GetContext();
                    // AbsolutePath always starts with "/". With parsedPath "" even the ssid reply
                    // is empty; with "/ssid" that step passes and the user reply is empty.
                    context.Response.OutputStream.Write(context.Request.Url.AbsolutePath == parsedPath ? "{\"response\":\"success\"}"u8 : default);
                    context.Response.Close();
                }
            });
            StartSetup();
            Run("InfoView.wifiInput HomeNet", "InfoView.OnNextPage 1", "InfoView.OnNextPage 2", "InfoView.OnFinishPage");
            // By now Run has already waited for the replies, so the listener can close before the
            // assertions.
            device.Close();
            Assert.Equal(message, View<MessagePopupView>().messageText.text);
            Assert.False(Shown<LoadingView>());
        }

        [Fact]
        public void AndroidReadsTheNetworkWithoutQuotesAndAgainOnResume()
        {
            // On Android the Wi-Fi field is expected to be disabled, and the name is read from the
            // phone, which reports none yet.
            Run("platform Android");
            StartSetup();
            Assert.False(View<InfoView>().wifiInput.enabled);
            Run("InfoView.OnNextPage 1");
            // With no network reported, moving on gives a popup and stays on page 0.
            Assert.Equal("WiFi not connected", Popup());
            Assert.Equal(0, Page());
            // Setting the network, then pause and resume, should refill the field without the
            // quotes that getSSID wraps around the name.
            Run("MessagePopupView.OnOkey", "wifi HomeNet", "pause", "resume");
            Assert.Equal("HomeNet", View<InfoView>().wifiInput.text);
            // A later change is read again on the next page step and stored in m_WifiName.
            Run("wifi Device", "InfoView.OnNextPage 1");
            Assert.Equal(1, Page());
            Assert.Equal("Device", View<InfoView>().m_WifiName);
        }

        [Fact]
        public void IPhoneSendsTheNameTypedLast()
        {
            // On iPhone the typed field is used, so the value typed last before finishing reaches
            // the server.
            Run("platform IPhonePlayer");
            StartSetup();
            Run("InfoView.wifiInput HomeNet", "InfoView.OnNextPage 1", "InfoView.wifiInput Other", "InfoView.OnNextPage 2", "InfoView.OnFinishPage");
            Assert.Equal("Other", server.ssid);
        }
    }
}
