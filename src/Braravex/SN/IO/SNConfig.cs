/*
 * Base for the named build profiles, each subclass constructor choosing the loader, saver, logging
 * level and debug UI flag.
 */
using Braravex.Engine.IO;
using Braravex.Testing;

namespace Braravex.SN.IO
{
	public class SNConfig : Config
	{
		protected SNConfig(string name) : base(name)
		{}

		public ILoader loader { get; protected set; }
		public ISaver saver { get; protected set; }

		public TestController.LoggingLevel loggingLevel { get; protected set; }	
		public bool hideDebugUI;
	}
}
