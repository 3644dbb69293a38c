/*
 * Modal message with a title, a body and an optional callback run on OK.
 */
using UnityEngine;
using TMPro;
using System;

namespace SYSATIX.ViewFramework
{
	public class MessagePopupView : View
	{
		public TMP_Text titleText;
		public TMP_Text messageText;

		public Action okAction;

		public void ShowWithDetails(string title, string message, Action onOk = null)
		{
			okAction = onOk;
			titleText.text = title;
			messageText.text = message;
			base.Show(false);
		}

		/// <summary>
		/// Hides before invoking, so the callback can open another view or a new popup.
		/// </summary>
		public void OnOkey()
		{
			Hide(false);
            if(okAction != null)
            {
                okAction();
            }
		}
	}
}
