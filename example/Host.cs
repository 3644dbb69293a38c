// The host's part, as the engine does it: loads the scene, runs frames, delivers the user's taps and
// typing, read from standard input one command a line, and prints the screen after each.
namespace Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using CustomUiElements;
    using SYSATIX.Manager;
    using SYSATIX.ViewFramework;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Drives the app from text. Load builds the views and managers, Run applies one command line,
    /// and Screen prints the readable fields of each active view. Every command ends by running
    /// frames until the engine has nothing left to run or 1000 frames have passed, so web replies
    /// and delayed calls arrive before the next screen is printed. Main takes the server URL as its
    /// first argument, then alternates commands from standard input with printed screens. The tests
    /// call the same Load and Run.
    /// </summary>
    public static class Host
    {
        public static void Main(string[] args)
        {
            // The single argument becomes both the cloud URL and the device URL (see Load).
            Load(args[0]);
            Console.Write(Screen());
            for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                Run(line);
                Console.Write(Screen());
            }
        }

        public static void Load(string url)
        {
            // Reset clears behaviours, coroutines, the platform and the reported Wi-Fi name, so a
            // second Load starts from nothing.
            Engine.Reset();
            // Each Add makes a GameObject named after the type, so every view's name is its class
            // name, which Run's "View.member" commands and the header titles rely on.
            var header = Add<HeaderView>();
            header.titleText = Add<TMP_Text>();
            var login = Add<LoginView>();
            login.emailInput = Add<TMP_InputField>();
            login.passwordInput = Add<TMP_InputField>();
            var water = Add<WaterControlView>();
            water.testTimeText = Add<TMP_Text>();
            var info = Add<InfoView>();
            info.wifiInput = Add<TMP_InputField>();
            info.passwordInput = Add<TMP_InputField>();
            info.wifiNameText = Add<TMP_Text>();
            // All three pages start active; Screen reports the index of the first active page.
            info.pages = new[] { new GameObject("page"), new GameObject("page"), new GameObject("page") };
            var schedule = Add<ScheduleView>();
            // Seven day sliders, each given a plain minimum slider and a ReverseSlider maximum
            // below.
            schedule.weekMinMaxSliders = Enumerable.Range(0, 7).Select(day => Add<MinMaxSlider>()).ToList();
            foreach (var day in schedule.weekMinMaxSliders)
            {
                day.MinSlider = Add<Slider>();
                day.MaxSlider = Add<ReverseSlider>();
            }
            var loading = Add<LoadingView>();
            loading.waterOpenToggle = Add<Toggle>();
            var popup = Add<MessagePopupView>();
            popup.titleText = Add<TMP_Text>();
            popup.messageText = Add<TMP_Text>();
            // This order is the order in which Screen prints views, and GetView<T> takes the first
            // view of type T in it.
            var views = new List<View> { header, login, Add<SignUpView>(), Add<HomeView>(), water, info, schedule, loading, popup };
            // Every view starts hidden; Manager.Start shows the login view on the first frame.
            views.ForEach(view => view.gameObject.SetActive(false));
            // Manager sits on the same object as the three components it looks up, and this works
            // because Awake runs only at the next frame, after all of them are added.
            var root = Add<Manager>().gameObject;
            root.AddComponent<UIManager>().views = views;
            var web = root.AddComponent<WebApiManager>();
            web.serverUrl = url;
            web.deviceUrl = url;
            root.AddComponent<DataManager>();
            // Runs Awake and Start, so Manager's static fields are set and the login view is shown
            // before Load returns.
            RunFrames();
        }

        public static void Run(string line)
        {
            // Splits at the first space only, so an argument may contain spaces; a line without a
            // space gets an empty argument.
            var words = line.Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "pause":
                case "resume":
                    // "pause" sends true and "resume" sends false to each behaviour's
                    // OnApplicationPause.
                    Engine.SendMessage("OnApplicationPause", words[0] == "pause");
                    break;
                case "platform":
                    Application.platform = Enum.Parse<RuntimePlatform>(argument);
                    break;
                case "wifi":
                    // A bare "wifi" sets the name to null, while "wifi " with nothing after it
                    // sets it to an empty string.
                    AndroidJavaObject.ssid = words.Length > 1 ? argument : null;
                    break;
                default:
                    // Any other command reads "ViewName.member". For example, "InfoView.OnNextPage
                    // 1" targets the view named InfoView and its member OnNextPage.
                    var names = words[0].Split('.');
                    var view = Manager.UIManager.views.First(view => view.name == names[0]);
                    // A public input or toggle field is set from the argument; any other field
                    // value, or no field of that name (null), falls through to invoking a method
                    // of that name.
                    switch (view.GetType().GetField(names[1])?.GetValue(view))
                    {
                        case TMP_InputField input:
                            input.text = argument;
                            break;
                        case Toggle toggle:
                            // Only the exact argument "on" turns the toggle on.
                            toggle.isOn = argument == "on";
                            break;
                        default:
                            // A bare command passes no arguments, and OptionalParamBinding fills
                            // in defaults (e.g. "HomeView.Show" gives false). An argument that
                            // parses as an int, like "2", goes as an int; anything else goes as a
                            // string.
                            object[] args = words.Length == 1 ? [] : [int.TryParse(argument, out var number) ? number : argument];
                            view.GetType().InvokeMember(names[1], BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.OptionalParamBinding, null, view, args);
                            break;
                    }
                    break;
            }
            RunFrames();
        }

        public static string Screen()
        {
            var screen = new StringBuilder();
            // Only views whose own object is active, in list order.
            foreach (var view in Manager.UIManager.views.Where(view => view.gameObject.activeSelf))
            {
                screen.AppendLine(view.name);
                // DeclaredOnly leaves out inherited fields, so each view prints only its own
                // class's fields.
                foreach (var field in view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Unlisted types give null and are skipped. Each day prints as "min-max", e.g.
                    // "6-18".
                    var shown = field.GetValue(view) switch
                    {
                        TMP_InputField input => "[" + input.text + "]" + (input.enabled ? "" : " disabled"),
                        TMP_Text text => text.text,
                        Toggle toggle => toggle.isOn ? "on" : "off",
                        GameObject[] pages => "page " + Array.FindIndex(pages, page => page.activeSelf),
                        List<MinMaxSlider> days => string.Join(" ", days.Select(day => day.MinSlider.value + "-" + day.MaxSlider.RealValue)),
                        _ => null
                    };
                    if (shown != null)
                    {
                        screen.AppendLine("  " + field.Name + ": " + shown);
                    }
                }
            }
            return screen.ToString();
        }

        static T Add<T>() where T : Component, new()
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        static void RunFrames()
        {
            // Each frame advances engine time by 0.1 s and sleeps 10 ms of real time, which gives
            // pending HTTP tasks time to finish before the 1000-frame cap.
            for (var frame = 0; frame < 1000 && Engine.Frame(); frame++)
            {
                Thread.Sleep(10);
            }
        }
    }
}
