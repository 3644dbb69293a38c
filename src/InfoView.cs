/*
 * Walks a user through a three-page device WiFi setup and then sends the credentials to the
 * server. Show resets to the first page, and OnNextPage and OnBack move between pages using
 * m_ActivePage. On Android the network name is read from the phone's current connection instead of
 * being typed. OnFinishPage starts a chain of three web calls (SSID credentials, then user
 * credentials, then restart), each launched from the previous one's success and ending on the home
 * view. Any failure shows an error and returns to the first page.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

namespace SYSATIX.ViewFramework
{
    using SYSATIX.Manager;
    using SYSATIX.Platform;
	using SYSATIX.Utilities;
	using DG.Tweening;

	public class InfoView : View
	{
		public TMP_InputField passwordInput;
		public TMP_InputField wifiInput;
		public TMP_Text wifiNameText;
		/// <summary>
		/// Indexed 0 to 2; ShowFirstPage touches exactly these three, so at least three entries are
		/// required.
		/// </summary>
		public GameObject[] pages;
		/// <summary>
		/// Index of the visible page, kept in step by ShowFirstPage, OnNextPage and OnBack.
		/// </summary>
		public int m_ActivePage;
		/// <summary>
		/// Network name captured when leaving page 0, later sent with the password in OnFinishPage.
		/// </summary>
		public string m_WifiName;

		public override void Show(bool isOptionalTween = false)
		{
			ShowFirstPage();
            if(Application.platform == RuntimePlatform.Android)
            {
                // On Android the field is filled from the live connection by GetSSID, so typing
                // into it is switched off.
                wifiInput.enabled = false;
            }
            UIManager.GetView<HeaderView>().ShowHeader(name);
			base.Show(isOptionalTween);
		}
        /// <summary>
        /// Asks the Android WifiManager for the current connection info through Unity's Java bridge
        /// and returns its SSID. Android reports the SSID wrapped in double quotes, which are
        /// stripped before returning. A phone with no known network reports "&lt;unknown ssid&gt;",
        /// which OnNextPage treats as not connected. Callers check for Android first, since these
        /// Java classes exist only there.
        /// </summary>
        string GetSSID()
        {
            string ssid = "N/A";
            using (var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                AndroidJavaObject wifiManager = activity.Call<AndroidJavaObject>("getSystemService", "wifi"); AndroidJavaObject info = wifiManager.Call<AndroidJavaObject>("getConnectionInfo");
                    ssid = info.Call<string>("getSSID"); 
            }
            return ssid.Replace("\"", string.Empty);
        }
        /// <summary>
        /// When the app resumes (pauseStatus false), the field is refilled so that a network joined
        /// in the meantime shows up.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if(!pauseStatus)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    wifiInput.text = GetSSID();
                }
            }
        }
        /// <summary>
        /// Explicitly hides pages 1 and 2 and resets the index, so a failed setup or a repeat Show
        /// starts from page 0.
        /// </summary>
        void ShowFirstPage()
        {
            pages[2].SetActive(false);
            pages[1].SetActive(false);
            pages[0].SetActive(true);
            m_ActivePage = 0;
        }
        /// <summary>
        /// Shows page and hides page - 1, so page is expected to be 1 or 2. Moving to page 1 is
        /// gated: the SSID, read live on Android or typed elsewhere, must not be "N/A" or
        /// "&lt;unknown ssid&gt;", and only then is it stored in m_WifiName.
        /// </summary>
        public void OnNextPage(int page)
        {
            m_ActivePage = page;
            if (page == 1)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    wifiInput.text = GetSSID();
                }
                if ((wifiInput.text != "N/A") && (wifiInput.text != "<unknown ssid>"))
                {
                    pages[page - 1].SetActive(false);
                    pages[page].SetActive(true);
                    m_WifiName = wifiInput.text;
                }
                else
                {
                    UIManager.GetView<MessagePopupView>().ShowWithDetails("WiFi not connected","You must need to perform Step2", null);
                }
            }
            else
            {
                pages[page - 1].SetActive(false);
                pages[page].SetActive(true);
            }
        }

        public void OnBack()
        {
            // Does nothing on page 0; otherwise hides the current page and shows the one before
            // it.
            if (m_ActivePage > 0)
            {
                pages[m_ActivePage].SetActive(false);
                m_ActivePage--;
                pages[m_ActivePage].SetActive(true);
            }
        }
        /// <summary>
        /// Shows the loading view and starts the setup chain after a one-second DOTween delay; the
        /// true argument makes that delay ignore time scale.
        /// </summary>
        public void OnFinishPage()
        {
           UIManager.ShowView<LoadingView>();
            DOVirtual.DelayedCall(1, () =>
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // GetSSID is Android-only, so on iOS the typed field is re-read here in case
                    // it changed after page 1.
                    m_WifiName = wifiInput.text;
                }
                Manager.WebApiManager.CallSetSsidCredentialApi(m_WifiName,passwordInput.text,(success, result) =>
                {
                   if(success)
                   {
                        // Success only means the request completed; the body must also carry
                        // response "success" before the user credentials step runs.
                        var data = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
                            if (data != null && data["response"].ToString().Equals("success"))
                            {
                                CallUserSetAPI();
                        }
                        else
                        {
                                UIManager.HideView<LoadingView>();
                                UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in setting wifi credentials", null);
                                ShowFirstPage();
                            }
                    }
                   else
                    {
                            UIManager.HideView<LoadingView>();
                            UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in setting wifi credentials", null);
                            ShowFirstPage();
                        }
                }); 
            },true);
        }
        /// <summary>
        /// Second step: registers DataManager.userId; a "success" response continues to the restart
        /// call, and anything else unwinds to page 0 like the first step.
        /// </summary>
        public void CallUserSetAPI()
        {
            Manager.WebApiManager.CallSetUserCredentialApi(Manager.DataManager.userId, (success, result) =>
            {
                if (success)
                {
                    var data = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
                    if (data != null && data["response"].ToString().Equals("success"))
                    {
                        CallSetUserRestartAPI();
                    }
                    else
                    {
                        UIManager.HideView<LoadingView>();
                        UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in setting user credentials", null);
                        ShowFirstPage();
                    }
                }
                else
                {
                    UIManager.HideView<LoadingView>();
                    UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in setting user credentials", null);
                    ShowFirstPage();
                }
            });
        }
        /// <summary>
        /// Last step: only the request's success flag is checked, not the body. On success this
        /// view closes and the home view opens.
        /// </summary>
        public void CallSetUserRestartAPI()
        {
            Manager.WebApiManager.CallSetUserRestartApi(Manager.DataManager.userId, (success, result) =>
            {
                if (!success)
                {
                    UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in restarting", null);
                    ShowFirstPage();
                    UIManager.HideView<LoadingView>();
                }
                else
                {
                    Hide(false);
                    UIManager.HideView<LoadingView>();
                    UIManager.ShowView<HomeView>();
                }
            });
        }
    }
}
