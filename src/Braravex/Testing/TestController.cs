/*
 * Runs a fixed list of Test instances and logs a rich-text summary to the Unity console. The
 * constructor registers the tests once. Each Run collects fresh results, counts successes and
 * builds one log entry with the totals, colored green when nothing failed and red otherwise,
 * followed by per-test lines filtered by the logging level. Any non-null result messages are then
 * logged as separate entries, and a closing marker ends the output.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Braravex.SN.Stations.Testing;

namespace Braravex.Testing
{
	public class TestController
	{
		public enum LoggingLevel {
			ALL,
			FAILED,
			NONE
		}

		private readonly List<Test> tests;
		private List<TestResult> results;
		private LoggingLevel loggingLevel;
		
		public TestController(LoggingLevel loggingLevel)
		{
			this.loggingLevel = loggingLevel;
			this.tests = new List<Test>();
			
			this.LoadTests();
		}
		
		public void Run()
		{
			// A new list per run, so repeated calls do not accumulate earlier results.
			this.results = new List<TestResult>();
			
			foreach(Test t in this.tests)
			{
				TestResult result = t.Run();
				this.results.Add(result);
			}
			
			int successCount = 0;
			int totalCount = this.results.Count;
			
			foreach(TestResult tr in this.results)
			{
				if (tr.WasSuccessful)
				{
					successCount++;
				}
			}
			
			// For example, 3 results with 2 successes give 1 failure, which turns the totals line
			// red.
			int failureCount = totalCount - successCount;
			string failureColor = "green";
			
			if (failureCount > 0)
			{
				failureColor = "red";
			}
			
			StringBuilder sb = new StringBuilder();
			sb.Append("<b><color=yellow>TEST RESULTS</color>");
			sb.AppendLine();
			sb.Append("TOTAL: ");
			sb.Append(totalCount.ToString());
			sb.Append(", <color=");
			sb.Append(failureColor);
			sb.Append(">SUCCESS: ");
			sb.Append(successCount.ToString());
			sb.Append(", FAILURE: ");
			sb.Append(failureCount.ToString());
			sb.Append("</color></b>");
			sb.AppendLine();
			
			//LOG TEST RESULTS BASED ON LOGGING LEVEL
			if (this.loggingLevel != LoggingLevel.NONE)
			{
				foreach(TestResult tr in this.results)
				{
					// ALL lists every test and FAILED lists only failed ones. For example, 3 tests
					// with 1 failure under FAILED add a single red FAILURE line.
					if (this.loggingLevel == LoggingLevel.ALL || (this.loggingLevel == LoggingLevel.FAILED && !tr.WasSuccessful))
					{
						sb.Append("\t");
						sb.Append(tr.Name);
						sb.Append(": ");
						
						if (tr.WasSuccessful)
						{
							sb.Append("<color=green>SUCCESS</color>");
						}
						else
						{
							sb.Append("<color=red>FAILURE</color>");
						}
						sb.AppendLine();
					}
				}
			}
			
			string finalLog = sb.ToString();
			
			Debug.Log(finalLog);
			
			// Messages are logged after the summary as their own entries, not next to their test's
			// line.
			foreach(TestResult tr in this.results)
			{
				if (tr.Result != null)
				{
					Debug.Log(tr.Result);
				}
			}
			
			Debug.Log("<color=yellow>END OF TEST RESULTS</color>");
		}
		
		/// <summary>
		/// The tests run and are listed in the order they are added here.
		/// </summary>
		private void LoadTests()
		{
			this.tests.Add(new ExampleTest());
			this.tests.Add(new StationTest());
		}
	}
}
