// Stand-in for Unity's WaitForSeconds.
namespace UnityEngine
{
    /// <summary>
    /// Holds the delay that Engine waits for.
    /// </summary>
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
