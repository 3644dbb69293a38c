// Stand-in only: the host's entry to the engine's player loop, run one frame at a time.
namespace UnityEngine
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public static class Engine
    {
        static float time;
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();

        public static void Reset()
        {
            time = 0;
            behaviours.Clear();
            unstarted.Clear();
            routines.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            AndroidJavaObject.ssid = null;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            unstarted.Add(behaviour);
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        /// <summary>
        /// Runs one frame of 0.1 seconds and tells whether anything is left to run.
        /// </summary>
        public static bool Frame()
        {
            time += 0.1f;
            var running = routines;
            routines = new List<(IEnumerator, float)>();
            var starting = unstarted;
            unstarted = new List<MonoBehaviour>();
            // Awake reaches new behaviours only here, inactive ones too; Unity calls it at
            // AddComponent, or at first activation if inactive.
            starting.ForEach(behaviour => Send(behaviour, "Awake"));
            starting.ForEach(behaviour => Send(behaviour, "Start"));
            foreach (var entry in running)
            {
                if (entry.wake <= time)
                {
                    StartCoroutine(entry.routine);
                }
                else
                {
                    routines.Add(entry);
                }
            }
            return unstarted.Count + routines.Count > 0;
        }

        public static void SendMessage(string method, object value)
        {
            behaviours.ForEach(behaviour => Send(behaviour, method, value));
        }

        static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }
}
