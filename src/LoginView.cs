/*
 * Logs a user in with email and password, then checks whether a device is paired to that account
 * before deciding where to go. Both fields must be non-empty, and the login request runs after a
 * one-second delay behind the loading view. A paired account loads its saved device state and
 * opens the home view, while an unpaired one is routed to the WiFi setup view.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SYSATIX.Extensions;
using SYSATIX.Utilities;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace SYSATIX.ViewFramework
{
    using SYSATIX.Manager;

    public class LoginView : View
	{
		public TMP_InputField emailInput;
		public TMP_InputField passwordInput;

		public override void Show(bool isOptionalTween = false)
		{
            UIManager.GetView<HeaderView>().ShowHeader(name);
			base.Show(isOptionalTween);
		}
        public void OnLogin()
        {
            // Empty fields skip any network call and show a prompt instead.
            if (emailInput.text != string.Empty && passwordInput.text != string.Empty)
            {
                UIManager.ShowView<LoadingView>();
                DOVirtual.DelayedCall(1, () =>
                {
                    Manager.WebApiManager.CallLoginApi(emailInput.text, passwordInput.text, (success, result) =>
                    {
                        // Loading is hidden as soon as the login reply arrives, before the pairing
                        // check, so the second request runs without the overlay.
                        UIManager.HideView<LoadingView>();
                        if (success)
                        {
                            var data = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
                            // A reply that does not parse into a dictionary is dropped without any
                            // message.
                            if (data != null)
                            {
                                // Any response other than "not found" counts as a valid login.
                                if (data["response"].ToString().Equals("not found"))
                                {
                                    UIManager.GetView<MessagePopupView>().ShowWithDetails("User Not Found", "Please register with new user", null);
                                }
                                else
                                {
                                    // Pairing is looked up by the email; the body is parsed before
                                    // pairSuccess is checked.
                                    Manager.WebApiManager.CallPairReadApi(emailInput.text, (pairSuccess, pairResult) =>
                                    {
                                        var pairData = MiniJSON.Json.Deserialize(pairResult) as Dictionary<string, object>;
                                        if (pairData != null && pairData["response"].ToString().Equals("success"))
                                        {
                                            Manager.DataManager.userId = emailInput.text;
                                            // "0" means off and any other value, for example "1",
                                            // sets the flag. The valve, mute and testTime keys
                                            // come from the login reply, not the pairing reply.
                                            Manager.DataManager.isWaterOpen = data["valve"].ToString() != "0";
                                            Manager.DataManager.isMute = data["mute"].ToString() != "0";
                                            UIManager.GetView<WaterControlView>().SetTestTime(data["testTime"].ToString());
                                            Hide(false);
                                            UIManager.ShowView<HomeView>();
                                        }
                                        else if (!pairSuccess)
                                        {
                                            UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in logging in user", null);
                                        }
                                        else
                                        {
                                            // userId is stored here too, because InfoView's setup
                                            // calls send DataManager.userId.
                                            Manager.DataManager.userId = emailInput.text;
                                            string message = "In order to control device over WiFi, you must configure the connection on the device before using this Application.\nPress OK to continue your setup process.";
                                            // The switch to InfoView happens only when the user
                                            // presses OK, through the popup's okAction.
                                            UIManager.GetView<MessagePopupView>().ShowWithDetails("Connect your device", message, () =>
                                            {
                                                Hide(false);
                                                UIManager.ShowView<InfoView>();
                                            });
                                        }
                                    });
                                }
                            }
                        }
                        else
                        {
                            UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in logging in user", null);
                        }
                    });
                },true);
            }
            else
            {
                UIManager.GetView<MessagePopupView>().ShowWithDetails("Details Required", "Email or Password missing", null);
            }
        }

        public void OnRegister()
        {
            Hide(false);
            UIManager.ShowView<SignUpView>();
        }
	}
}
