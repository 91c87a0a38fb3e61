/*
 * Unix time: whole seconds since 1970-01-01 UTC, and the UTC DateTime of such a value.
 */
using System;

public static class EpochTime
{
	public static long CurrentSeconds
	{
		get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	public static DateTime DateTimeFromSeconds(long seconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
	}
}
