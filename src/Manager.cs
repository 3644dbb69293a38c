/*
 * On Awake, puts the UIManager, WebApiManager and DataManager found on its own object into static
 * fields that views read later. On Start, shows the login view.
 */
namespace SYSATIX.Manager
{
    using UnityEngine;
    using SYSATIX.ViewFramework;

    public class Manager : MonoBehaviour
    {
        public static UIManager UIManager;
        public static WebApiManager WebApiManager;
        public static DataManager DataManager;

        void Awake()
        {
            UIManager = GetComponent<UIManager>();
            WebApiManager = GetComponent<WebApiManager>();
            DataManager = GetComponent<DataManager>();
        }

        void Start()
        {
            UIManager.ShowView<LoginView>();
        }
    }
}
