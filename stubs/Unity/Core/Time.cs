// Stand-in for Unity's UnityEngine.Time: driven by Simulator.Step.
namespace UnityEngine {
	public static class Time {
		public static float time { get { return (float)EngineState.now; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
