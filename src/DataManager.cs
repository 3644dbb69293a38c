/*
 * Holds the signed-in user's id and the valve and mute states.
 */
namespace SYSATIX.Manager
{
    using UnityEngine;

    public class DataManager : MonoBehaviour
    {
        public string userId;
        public bool isWaterOpen;
        public bool isMute;
    }
}
