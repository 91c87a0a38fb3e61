/*
 * Raises OnTick with a running count at a fixed interval while started. The constructor puts an
 * endless coroutine on a helper GameObject. Start and Pause only toggle a flag that the loop
 * checks, and Reset zeroes the count and pauses.
 */
using System;
using System.Collections;
using UnityEngine;
using Braravex.SN.Stations;

public class Ticker 
{
	public event Action<int> OnTick;

	private readonly float intervalSeconds;
	private int tickCount;
	private bool isRunning;

	public Ticker( float intervalSeconds, bool startImmediately)
	{
		this.intervalSeconds = intervalSeconds;
		MonoBehaviour slave = new GameObject("TickerSlave").AddComponent<SlaveMB>();
		slave.StartCoroutine( ExecuteTickLoopCo() );

		if (startImmediately)
		{
			this.Start();
		}
	}
	
	public void Start()
	{
		this.isRunning = true;
	}

	public void Pause()
	{
		this.isRunning = false;
	}

	public void Reset()
	{
		this.tickCount = 0;
		this.Pause();
	}

	private IEnumerator ExecuteTickLoopCo()
	{
		while (true)
		{
			// The wait continues while paused, so after Start the next tick comes at the loop's
			// next interval boundary, not a full interval later.
			yield return new WaitForSeconds( this.intervalSeconds );

			if (this.isRunning)
			{
				this.tickCount += 1;

				if (this.OnTick != null)
				{
					this.OnTick(this.tickCount);
				}
			}
		}
	}
}
