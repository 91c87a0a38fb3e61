/*
 * Loads a single entry scene asynchronously while holding back its activation, reports smoothed
 * progress, then switches to the scene. Awake starts LoadLevelCo, which raises OnProgressUpdated
 * as progress rises and then OnLevelLoaded. The component's own handler for that event either
 * starts WaitAfterLoadingCo at once or, with requireManualActivation, waits for an outside
 * ActivateScene call. ActivateLevel ends both paths by raising OnLevelActivated and then releasing
 * the held activation.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Braravex.Unity.Engine
{
	public class AppInitializerMB : MonoBehaviour
	{
		public event Action<AppInitializerMB, float> OnProgressUpdated;
		public event Action<AppInitializerMB> OnLevelLoaded;
		public event Action<AppInitializerMB> OnLevelActivated;

		private const float UNITY_ASYNC_LOADING_DONE_TRESHOLD = 0.9f;

		[Tooltip("The Scene which should be loaded and displayed as soon as it is ready.")]
		[SerializeField]
		private string entryScene;

		[Tooltip("If enabled, requires a manual call to ActivateScene() after the Scene has been loaded to effectively activate it.")]
		[SerializeField]
		private bool requireManualActivation;
		
		[Tooltip("The time to wait before switching to the loaded Scene after loading is done.")]
		[SerializeField]
		private float delayAfterLoading;

		[Tooltip("The minimum time the loading sequence will take, even if the Scene is loaded quicker.")]
		[SerializeField]
		private float minLoadingDuration;

		private AsyncOperation loadLevelOperation;

		/// <summary>
		/// Unity halts an operation's progress at 0.9 while allowSceneActivation is false, so
		/// reaching that value counts as fully loaded.
		/// </summary>
		private bool IsLoaded
		{
			get
			{
				if (loadLevelOperation == null)
				{
					Debug.Log("LoadLevelOperation is null");

					return false;
				}

				return loadLevelOperation.progress >= UNITY_ASYNC_LOADING_DONE_TRESHOLD;
			}
		}

		/// <summary>
		/// Throws unless requireManualActivation is enabled and loading has reached the threshold;
		/// with doSkipDelayAfterLoading false, delayAfterLoading still elapses before activation.
		/// </summary>
		public void ActivateScene(bool doSkipDelayAfterLoading)
		{
			if (!requireManualActivation)
			{
				throw new Exception("Can't ActivateScene manually because requireManualActivation is not enabled.");
			}

			if (!IsLoaded)
			{
				throw new Exception("The Scene is not done loading yet!");
			}

			if (doSkipDelayAfterLoading)
			{
				ActivateLevel();
			}
			else
			{
				StartCoroutine(WaitAfterLoadingCo());
			}
		}

		private void Awake()
		{
			StartCoroutine(LoadLevelCo(entryScene));

			// Subscribing after starting the coroutine is still in time, because LoadLevelCo's
			// first yield holds the load back until the end of the frame.
			OnLevelLoaded += HandleOnLevelLoaded;
		}

		private void HandleOnLevelLoaded(AppInitializerMB initMB)
		{
			if (requireManualActivation)
			{
				return;
			}

			StartCoroutine(WaitAfterLoadingCo());
		}

		private void ActivateLevel()
		{
			// Listeners run before allowSceneActivation is set, while the current scene is still
			// the active one.
			if (OnLevelActivated != null)
			{
				OnLevelActivated.Invoke(this);
			}

			loadLevelOperation.allowSceneActivation = true;
		}

		private IEnumerator LoadLevelCo(string levelIdentifier)
		{
			yield return new WaitForEndOfFrame();
			
			loadLevelOperation = Application.LoadLevelAsync(levelIdentifier);
			loadLevelOperation.allowSceneActivation = false;

			var progress = 0.0f;

			var startTime = Time.time;
			
			while (!IsLoaded || Time.time - startTime < minLoadingDuration)
			{
				// Reported progress is capped by the elapsed share of minLoadingDuration: with a 4
				// s minimum, one second in and the operation at 0.9, this gives min(0.9, 0.25) =
				// 0.25, and the check below keeps it from going down.
				var newProgress = Mathf.Min(loadLevelOperation.progress, (Time.time - startTime) / minLoadingDuration);

				if (newProgress > progress)
				{
					progress = newProgress;

					if (OnProgressUpdated != null)
					{
						OnProgressUpdated.Invoke(this, progress);
					}
				}

				yield return null;
			}

			// The loop ends at the 0.9 threshold, so 1.0 is sent explicitly before OnLevelLoaded.
			progress = 1.0f;

			if (OnProgressUpdated != null)
			{
				OnProgressUpdated.Invoke(this, progress);
			}

			if (OnLevelLoaded != null)
			{
				OnLevelLoaded.Invoke(this);
			}
		}

		private IEnumerator WaitAfterLoadingCo()
		{
			var startTime = Time.time;

			while (Time.time - startTime < delayAfterLoading)
			{
				yield return null;
			}

			ActivateLevel();
		}
	}
}
