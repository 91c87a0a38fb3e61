/*
 * The game's clock. GameController calls Update once per frame, before everything else, and it
 * takes the frame's time from UnityEngine.Time: time is seconds since the start, deltaTime the
 * seconds since the last frame.
 */
using UnityEngine;

public static class CustomTime
{
	public static float time { get; private set; }

	public static float deltaTime { get; private set; }

	public static void Update()
	{
		time = Time.time;
		deltaTime = Time.deltaTime;
	}
}
