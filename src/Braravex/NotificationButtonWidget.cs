/*
 * A button widget with a notification dot. ShowNotificationIcon turns the dot on, and a click
 * raises OnClick and then hides it; initialState sets whether the dot shows at first.
 */
using System;
using Braravex.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Braravex
{
	public class NotificationButtonWidget : UIWidget
	{
		public event Action<NotificationButtonWidget> OnClick;

		Image imgNotificationIcon;
		
		public NotificationButtonWidget (RectTransform rootInstance, bool initialState = false) : base(rootInstance)		{
			var button = Root.FindComponent<Button> ();
			button.onClick.AddListener (HandleOnBtnClick);

			imgNotificationIcon = Root.FindComponent<Image>("ImgNotificationIcon");
			SetNotificationState (initialState);
		}

		public void ShowNotificationIcon ()
		{
			SetNotificationState (true);
		}

		#region UI Event Handling

		void HandleOnBtnClick ()
		{
			if (OnClick != null) {
				OnClick (this);
			}
			// Runs after the subscribers, so any handler that checks the dot still sees it shown
			// during the click.
			SetNotificationState (false);
		}

		void SetNotificationState (bool state)
		{
			imgNotificationIcon.enabled = state;
		}

		#endregion
	}
}
