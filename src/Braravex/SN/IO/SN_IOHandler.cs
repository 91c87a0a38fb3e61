/*
 * Loads the preferences once at construction, counts this run as an app start and saves the raised
 * count at once, then exposes the prefs.
 */
using Braravex.Engine.IO;
using UnityEngine;

namespace Braravex.SN.IO
{
	public class SN_IOHandler : IOHandler
	{
		private readonly SNPrefs prefs;

		public SN_IOHandler(ILoader loader, ISaver saver) : base(loader, saver)
		{
			prefs = Load<SNPrefs>(new FileType("Preferences", true, "1.0.0"));
			prefs.IncreaseAppStartCount();
			Save(prefs);

			Debug.Log("IOHandler initialized. AppStarts: "+prefs.AppStartCount+", Time since last Start: "+prefs.TimeSinceLastStart);
		}

		public SNPrefs Prefs
		{
			get { return prefs; }
		}
	}
}
