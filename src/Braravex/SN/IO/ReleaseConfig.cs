/*
 * Release profile: persistent loading and saving, logging off, debug UI hidden.
 */
using Braravex.Engine.IO;
using Braravex.Testing;

namespace Braravex.SN.IO
{
	public class ReleaseConfig : SNConfig
	{
		public ReleaseConfig() : base("Release")
		{
			loader = new PersistentLoader();
			saver = new PersistentSaver();

			loggingLevel = TestController.LoggingLevel.NONE;
			hideDebugUI = true;
		}
	}
}
