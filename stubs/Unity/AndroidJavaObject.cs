// Stand-in for Unity's Android bridge: the phone, whose WifiManager reports the network the host sets.
namespace UnityEngine
{
    using System;

    public class AndroidJavaObject : IDisposable
    {
        public static string ssid;

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getSSID")
            {
                return (T)(object)(ssid == null ? "<unknown ssid>" : "\"" + ssid + "\"");
            }
            return (T)(object)new AndroidJavaObject();
        }

        public void Dispose()
        {
        }
    }
}
