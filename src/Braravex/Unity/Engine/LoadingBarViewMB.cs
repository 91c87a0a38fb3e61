/*
 * Drives a loading screen from the AppInitializerMB on the GameObject named
 * ApplicationInitialization. Progress events fill a bar and a percentage text. The loaded event
 * turns bar and wheel green and speeds up the wheel, and three seconds later this component asks
 * the initializer to activate the scene.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Braravex.Extensions;

namespace Braravex.Unity.Engine
{
	public class LoadingBarViewMB : MonoBehaviour
	{
		private const float LOADING_WHEEL_SPEED_LOADING = 180f;
		private const float LOADING_WHEEL_SPEED_DONE = 720f;

		private const float DELAY_AFTER_LOADING = 3f;

		private Image imgProgressBar;
		private Image imgLoadingWheel;
		private Text txtProgress;
		
		private Func<float, string> progressTextFormatter;

		private bool isLoaded;

		private void Awake()
		{
			var initMB = GameObject.Find("ApplicationInitialization").GetComponent<AppInitializerMB>();
			
			initMB.OnProgressUpdated += HandleOnProgressUpdated;
			initMB.OnLevelLoaded += HandleOnLevelLoaded;
			initMB.OnLevelActivated += HandleOnLevelActivated;
			
			imgProgressBar = transform.FindComponent<Image>("ImgProgressFG");
			imgLoadingWheel = transform.FindComponent<Image>("ImgLoadingWheel");
			txtProgress = transform.FindComponent<Text>("TxtProgress");

			progressTextFormatter = delegate(float progress)
			{
				// Rounds to whole percent: 0.456 gives "46 %".
				return string.Format("{0} %", (progress * 100).ToString("0"));
			};
		}

		private void Update()
		{
			var speed = isLoaded ? LOADING_WHEEL_SPEED_DONE : LOADING_WHEEL_SPEED_LOADING;

			// Rotates 180 degrees per second while loading and 720 once loaded.
			imgLoadingWheel.rectTransform.eulerAngles +=
				Vector3.forward * Time.deltaTime * speed;
		}

		private void HandleOnProgressUpdated(AppInitializerMB initMB, float progress)
		{
			imgProgressBar.fillAmount = progress;

			txtProgress.text = progressTextFormatter(progress);
		}

		private void HandleOnLevelLoaded(AppInitializerMB initMB)
		{
			imgProgressBar.color = Color.green;
			imgLoadingWheel.color = Color.green;
			
			txtProgress.text = "DONE!";

			isLoaded = true;

			StartCoroutine(DelaySceneActivationCo(initMB));
		}

		private void HandleOnLevelActivated(AppInitializerMB initMB)
		{

		}

		private IEnumerator DelaySceneActivationCo(AppInitializerMB initMB)
		{
			// ActivateScene throws unless the initializer has requireManualActivation enabled;
			// passing false adds its delayAfterLoading on top of these three seconds.
			yield return new WaitForSeconds(DELAY_AFTER_LOADING);
			
			initMB.ActivateScene(false);
		}
	}
}
