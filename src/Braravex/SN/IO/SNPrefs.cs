/*
 * Start statistics stored as JSON, where only appStartCount and currentStart are written. On load
 * the stored currentStart becomes lastStart and currentStart is reset to now, so a save at 10:00
 * loaded at 12:30 gives a TimeSinceLastStart of 2:30.
 */
using Braravex.Engine.IO;
using Newtonsoft.Json;
using System;

namespace Braravex.SN.IO
{
	public class SNPrefs : ISerializedFile
	{
		private static readonly FileType FILE_TYPE = new FileType("Preferences", true, "1.0.0");

		[JsonProperty]
		private int appStartCount;

		[JsonProperty]
		private DateTime currentStart;

		private DateTime lastStart;

		[JsonConstructor]
		public SNPrefs(int appStartCount, DateTime currentStart)
		{
			this.appStartCount = appStartCount;
			lastStart = currentStart;
			this.currentStart = DateTime.Now;
		}

		public SNPrefs()
		{
			appStartCount = 0;
			lastStart = DateTime.Now;
			currentStart = DateTime.Now;
		}

		[JsonIgnore]
		public int AppStartCount
		{
			get { return appStartCount; }
		}

		[JsonIgnore]
		public bool IsFirstAppStart
		{
			// True only once the count has been raised to 1, e.g. after the first
			// IncreaseAppStartCount on fresh prefs.
			get { return appStartCount == 1; }
		}

		[JsonIgnore]
		public bool MoreThanADaySinceLastStart
		{
			get { return false;}
		}

		[JsonIgnore]
		public TimeSpan TimeSinceLastStart
		{
			get { return currentStart - lastStart; }
		}

		public void IncreaseAppStartCount()
		{
			appStartCount++;
		}

		public FileType GetFileType()
		{
			return FILE_TYPE;
		}
	}
}
