/*
 * Checks the login screen: the start state, the data a successful login stores, the register link,
 * refused logins and an unreachable server.
 */
namespace Tests
{
    using SYSATIX.Manager;
    using SYSATIX.ViewFramework;
    using Xunit;

    public class LoginTests : AppTest
    {
        [Fact]
        public void StartShowsLoginWithItsHeader()
        {
            Assert.True(Shown<LoginView>());
            // The header is expected to show the login view's object name as its title.
            Assert.Equal("LoginView", View<HeaderView>().titleText.text);
        }

        [Fact]
        public void PairedUserGoesHomeWithTheReplysData()
        {
            Login("ann@example.com", "ann123");
            Assert.True(Shown<HomeView>());
            Assert.Equal("ann@example.com", Manager.DataManager.userId);
            // These values come from the login reply, which the server fills from the user's
            // valve, mute and testTime entries.
            Assert.True(Manager.DataManager.isWaterOpen);
            Assert.False(Manager.DataManager.isMute);
            Assert.Equal("07:30", View<WaterControlView>().testTimeText.text);
        }

        [Fact]
        public void RegisterShowsSignUp()
        {
            Run("LoginView.OnRegister");
            Assert.True(Shown<SignUpView>());
        }

        [Theory]
        [InlineData("ann@example.com", "", "Details Required")]
        [InlineData("ann@example.com", "wrong", "User Not Found")]
        public void RefusedLoginStaysWithAPopup(string email, string password, string title)
        {
            Login(email, password);
            Assert.Equal(title, Popup());
            Assert.Null(Manager.DataManager.userId);
        }

        [Fact]
        public void UnreachableServerShowsError()
        {
            // Nothing listens on a just-freed port, so the POST fails and the callback gets false.
            Manager.WebApiManager.serverUrl = $"http://127.0.0.1:{FreePort()}/";
            Login("ann@example.com", "ann123");
            Assert.Equal("Error", Popup());
            Assert.False(Shown<LoadingView>());
        }
    }
}
