/*
 * Sends each API call as a form-encoded POST, to the cloud URL (login, pair read, valve, schedule)
 * or to the device URL (Wi-Fi, user, restart). Post starts the HTTP task, then a coroutine that
 * checks it once per frame, so the callback runs inside a frame rather than on the HTTP thread.
 * The callback receives the success flag and the reply body, or false and the exception message.
 */
namespace SYSATIX.Manager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using UnityEngine;

    public class WebApiManager : MonoBehaviour
    {
        public string serverUrl;
        public string deviceUrl;

        /// <summary>
        /// One static client shared by every instance.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        public void CallLoginApi(string email, string password, Action<bool, string> callback)
        {
            Post(serverUrl + "login", callback, ("email", email), ("password", password));
        }

        public void CallPairReadApi(string email, Action<bool, string> callback)
        {
            Post(serverUrl + "pairread", callback, ("email", email));
        }

        public void CallSetSsidCredentialApi(string ssid, string password, Action<bool, string> callback)
        {
            Post(deviceUrl + "ssid", callback, ("ssid", ssid), ("password", password));
        }

        public void CallSetUserCredentialApi(string userId, Action<bool, string> callback)
        {
            Post(deviceUrl + "user", callback, ("user", userId));
        }

        public void CallSetUserRestartApi(string userId, Action<bool, string> callback)
        {
            Post(deviceUrl + "restart", callback, ("user", userId));
        }

        public void CallWaterOpenCloseApi(bool open, string userId, Action<bool, string> callback)
        {
            // The valve state goes as "1" or "0".
            Post(serverUrl + "valve", callback, ("user", userId), ("open", open ? "1" : "0"));
        }

        public void CallScheduleDataApi(string userId, string schedule, Action<bool, string> callback)
        {
            Post(serverUrl + "schedule", callback, ("user", userId), ("schedule", schedule));
        }

        void Post(string url, Action<bool, string> callback, params (string name, string value)[] fields)
        {
            var form = new FormUrlEncodedContent(fields.Select(field => KeyValuePair.Create(field.name, field.value)));
            StartCoroutine(WaitForReply(Send(url, form), callback));
        }

        static async Task<(bool success, string result)> Send(string url, HttpContent form)
        {
            try
            {
                var reply = await client.PostAsync(url, form);
                // A non-success status still passes its body on, with false.
                return (reply.IsSuccessStatusCode, await reply.Content.ReadAsStringAsync());
            }
            catch (HttpRequestException e)
            {
                // Only HttpRequestException is caught, e.g. a refused connection; its message
                // becomes the result.
                return (false, e.Message);
            }
        }

        IEnumerator WaitForReply(Task<(bool success, string result)> reply, Action<bool, string> callback)
        {
            // Each yield null resumes on the next frame.
            while (!reply.IsCompleted)
            {
                yield return null;
            }
            // A null callback is skipped.
            callback?.Invoke(reply.Result.success, reply.Result.result);
        }
    }
}
