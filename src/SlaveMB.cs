/*
 * Lazily created MonoBehaviour that hosts coroutines for code that is not itself a MonoBehaviour,
 * such as AudioController, with helpers to run an action after a wait or repeatedly.
 */
using System.Collections;

using UnityEngine;

public class SlaveMB : MonoBehaviour
{
	private static SlaveMB self;

	public static SlaveMB Self
	{
		get 
		{
			// Unity's null check is also true for a destroyed object, so the host is recreated
			// after a scene change destroys it; coroutines on the old host end with it.
			if(self == null)
			{
				self = new GameObject("SlaveMB").AddComponent<SlaveMB>();
			}

			return self;
		}
	}

	public Coroutine ExecuteNextFrame(System.Action action)
	{
		return StartCoroutine(ExecuteNextFrameCo(action));
	}

	public Coroutine ExecuteDelayed(System.Action action, float delay)
	{
		return StartCoroutine(ExecuteDelayedCo(action, delay));
	}

	public Coroutine ExecuteRepeated(System.Action action, float delayInbetween, int timesToRepeat)
	{
		return StartCoroutine(ExecuteRepeatedCo(action, delayInbetween, timesToRepeat));
	}

	public Coroutine ExecuteRepeated(System.Action action, float delayInbetween)
	{
		return StartCoroutine(ExecuteRepeatedEndlessCo(action, delayInbetween));
	}

	private IEnumerator ExecuteNextFrameCo(System.Action action)
	{
		// WaitForEndOfFrame resumes at the end of the frame in which the coroutine started, after
		// rendering.
		yield return new WaitForEndOfFrame ();
		
		action.Invoke ();
	}

	private IEnumerator ExecuteDelayedCo(System.Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		action.Invoke ();
	}

	private IEnumerator ExecuteRepeatedCo(System.Action action, float delay, int timesToRepeat)
	{
		// The action runs before each wait: 3 repeats with a delay of 2 run at 0, 2 and 4 seconds,
		// and a count of zero or fewer never runs it.
		for (int i = 0; i < timesToRepeat; i++)
		{
			action.Invoke ();

			yield return new WaitForSeconds(delay);
		}
	}

	private IEnumerator ExecuteRepeatedEndlessCo(System.Action action, float delay)
	{
		while (true) 
		{
			action.Invoke ();

			yield return new WaitForSeconds(delay);
		}
	}
}
