/*
 * Shows and saves a weekly on/off schedule held in one MinMaxSlider per day. Show(string) parses
 * the server's text form into the sliders, and SaveSchedule builds the same form back and uploads
 * it for the current user. Days are joined by '^', start and end by '*', and each time is written
 * as "HH:MM".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSATIX.ViewFramework
{
	using SYSATIX.Extensions;
	using SYSATIX.Manager;
	using CustomUiElements;
    using MiniJSON;

    public class ScheduleView : View
	{
		/// <summary>
		/// One entry per day, in the same order as the days in the schedule string.
		/// </summary>
		public List<MinMaxSlider> weekMinMaxSliders;

		public override void Show(bool isOptionalTween = false)
		{
			UIManager.GetView<HeaderView>().ShowHeader(name);

			base.Show(isOptionalTween);
		}
        public void Show(string data)
        {
            ParseAndSetData(data);
            UIManager.GetView<HeaderView>().ShowHeader(name);

            base.Show(false);
        }
        public override void GoBack()
        {
            Debug.Log("Go Back History");
            base.GoBack();
        }
        private void ParseAndSetData(string data)
        {
            // Example: "08:00*18:00" sets the min slider to 8 and the max slider to 24 - 18 = 6,
            // so the max slider counts hours back from midnight. Start minutes are not read, and
            // end minutes matter only in the end-of-day check. Each day fills weekMinMaxSliders[i]
            // in order, so the list needs at least as many entries as there are days.
            var days = data.Split('^');
            int i = 0;
            foreach (var day in days)
            {
                var times = day.Split('*');
                var start = times[0].Split(':');
                var end = times[1].Split(':');
                weekMinMaxSliders[i].MinSlider.value = float.Parse(start[0]);
                // An end of 23 with nonzero minutes, as in the "23:59" written by SaveSchedule,
                // means the end of the day, so the max slider is set to 0.
                if (float.Parse(end[0]) >= 23 && float.Parse(end[1]) > 0)
                {
                    weekMinMaxSliders[i].MaxSlider.value = 0;

                }
                else
                {
                    weekMinMaxSliders[i].MaxSlider.value = 24 - float.Parse(end[0]);
                }
                i++;
            }
        }

        public void SaveSchedule()
        {
            UIManager.ShowView<LoadingView>();
            string save = string.Empty;
            int i = 0;
            foreach (var slider in weekMinMaxSliders)
            {
                // Start is always written on the hour, so 8 becomes "08:00".
                save = save + slider.MinSlider.value.ToString("00") + ":00";
                save = save + "*";
                // RealValue, not value, gives the end hour. For 24 or more, "23:59" is written
                // instead of "24:00", and the parser maps it back to 0.
                if (slider.MaxSlider.RealValue < 24)
                {
                    save = save + slider.MaxSlider.RealValue.ToString("00") + ":00";
                }
                else
                {
                    save = save + "23:59";
                }
                // The separator goes between days only, never after the last one.
                if (i != weekMinMaxSliders.Count - 1)
                {
                    save = save + "^";
                }
                Debug.Log(slider.MinSlider.value + " : " + slider.MaxSlider.RealValue);
                i++;
            }
            Debug.Log(save);
            Manager.WebApiManager.CallScheduleDataApi(Manager.DataManager.userId, save, (success, result) =>
            {
                var data = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
                UIManager.HideView<LoadingView>();
                // A reply that fails or doesn't parse shows an error; a parsed reply is not
                // inspected further.
                if (!success || data == null)
                {
                    UIManager.GetView<MessagePopupView>().ShowWithDetails("Error", "Error in saving schedule", null);
                }
            });
        }
    }
}
