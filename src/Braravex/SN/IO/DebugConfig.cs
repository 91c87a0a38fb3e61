/*
 * Debug profile: DefaultLoader with DiscardSaver, every log level and the debug UI shown.
 */
using Braravex.Engine.IO;
using Braravex.Testing;

namespace Braravex.SN.IO
{
	public class DebugConfig : SNConfig
	{
		public DebugConfig() : base("Debug")
		{
			loader = new DefaultLoader();
			saver = new DiscardSaver();

			loggingLevel = TestController.LoggingLevel.ALL;
			hideDebugUI = false;
		}
	}
}
