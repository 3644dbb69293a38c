/*
 * Loading overlay that also carries a water valve toggle whose state is sent to the server.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SYSATIX.ViewFramework
{
    using System.Collections;
    using System.Collections.Generic;

    using SYSATIX.Manager;
    using SYSATIX.Utilities;

    public class LoadingView : View
	{
		public Toggle waterOpenToggle;
        /// <summary>
        /// Hooked to the toggle; waits a quarter second, then reads isOn and sends it with the user
        /// id, passing no callback.
        /// </summary>
        public void OnWaterOpen()
        {
            StartCoroutine(WaitAndCallApi());
        }
        private IEnumerator WaitAndCallApi()
        {
            yield return new WaitForSeconds(0.25f);
            Debug.Log(waterOpenToggle.isOn);
            Manager.WebApiManager.CallWaterOpenCloseApi(waterOpenToggle.isOn, Manager.DataManager.userId, null);
        }

    }
}
