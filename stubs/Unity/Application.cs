// Stand-in for Unity's Application: the platform is settable here, a desktop player by default.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform;
    }
}
