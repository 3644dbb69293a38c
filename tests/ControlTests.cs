/*
 * Checks the water toggle and the schedule screen against the user data the server stores.
 */
namespace Tests
{
    using SYSATIX.Manager;
    using SYSATIX.ViewFramework;
    using Xunit;

    public class ControlTests : AppTest
    {
        [Fact]
        public void WaterToggleOpensTheValve()
        {
            Login("bob@example.com", "bob123");
            // Turns the toggle on, then invokes the handler; the server should then hold valve
            // "1".
            Run("LoadingView.waterOpenToggle on", "LoadingView.OnWaterOpen");
            Assert.Equal("1", (string)User("bob@example.com")["valve"]);
        }

        [Fact]
        public void ScheduleIsShownSavedAndLeft()
        {
            // Seven "start*end" pairs joined by "^"; day 0 runs from 06:00 to 18:00.
            const string schedule = "06:00*18:00^07:00*23:59^00:00*12:00^01:00*02:00^03:00*04:00^05:00*06:00^07:00*08:00";
            Login("ann@example.com", "ann123");
            Run("ScheduleView.Show " + schedule);
            var days = View<ScheduleView>().weekMinMaxSliders;
            Assert.Equal((6f, 18f), (days[0].MinSlider.value, days[0].MaxSlider.RealValue));
            // For 23:59 the expected maximum is 24, which means the ReverseSlider's own value is
            // 0.
            Assert.Equal((7f, 24f), (days[1].MinSlider.value, days[1].MaxSlider.RealValue));
            Run("ScheduleView.SaveSchedule");
            // Saving must send the same string back unchanged.
            Assert.Equal(schedule, (string)User("ann@example.com")["schedule"]);
            Assert.False(Shown<LoadingView>());
            Run("ScheduleView.GoBack");
            Assert.False(Shown<ScheduleView>());
            // Going back re-shows the home view, whose Show resets the header title.
            Assert.Equal("HomeView", View<HeaderView>().titleText.text);
            // Nothing listens on this port, so the next save must end with an Error popup and the
            // loading view hidden.
            Manager.WebApiManager.serverUrl = $"http://127.0.0.1:{FreePort()}/";
            Run("ScheduleView.SaveSchedule");
            Assert.Equal("Error", Popup());
            Assert.False(Shown<LoadingView>());
        }
    }
}
