/*
 * Runs a smoke test of a Station's event flow. It builds a Station from StationType.TEMPLATE,
 * subscribes to its enter, exit and complete events, fires Enter, Complete and Exit in that order,
 * and asserts that each handler ran. Each handler also logs the event and the station name, and
 * that log becomes the test result's text.
 */
using System;
using System.Text;
using Braravex.Testing;

namespace Braravex.SN.Stations.Testing
{
    public class StationTest : Test
    {
        private bool didEnter;
        private bool didExit;
        private bool didComplete;

        private StringBuilder result;

        public StationTest() : base()
        {
        }

        public override TestResult Run()
        {
            Station station = new Station(StationType.TEMPLATE);
            // Created before the triggers fire because the handlers append to it.
            result = new StringBuilder();
            station.OnEnter += new Action<Station>(OnEnter);
            station.OnExit += new Action<Station>(OnExit);
            station.OnComplete += new Action<Station>(OnComplete);

            station.Fire(Station.Trigger.Enter);
            station.Fire(Station.Trigger.Complete);
            station.Fire(Station.Trigger.Exit);

            Assert(didEnter);
            Assert(didExit);
            Assert(didComplete);

            return GetResult(result.ToString());
        }

        /// <summary>
        /// Sets its flag for the assert in Run and adds one line to the log.
        /// </summary>
        private void OnEnter(Station station)
        {
            didEnter = true;
            result.Append("OnEnter: ");
            result.Append(station.Name);
            result.AppendLine();
        }

        private void OnExit(Station station)
        {
            didExit = true;
            result.Append("OnExit: ");
            result.Append(station.Name);
            result.AppendLine();
        }

        private void OnComplete(Station station)
        {
            didComplete = true;
            result.Append("OnComplete: ");
            result.Append(station.Name);
            result.AppendLine();
        }
    }
}
