/*
 * Debug profile that reads and writes through the persistent loader and saver, with full logging
 * and debug UI.
 */
using Braravex.Engine.IO;
using Braravex.Testing;

namespace Braravex.SN.IO
{
	public class PersistentDebugConfig : SNConfig
	{
		public PersistentDebugConfig() : base("PersistentDebug")
		{
			loader = new PersistentLoader();
			saver = new PersistentSaver();

			loggingLevel = TestController.LoggingLevel.ALL;
			hideDebugUI = false;
		}
	}
}
