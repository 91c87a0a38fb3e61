// Stand-in for Unity's yield instructions (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation); EngineState runs them.
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal enum Wait { Frame, Seconds, EndOfFrame, Child, Operation }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal Coroutine parent;
		internal bool done;
		internal Wait wait;
		internal int frame;
		internal double until;
		internal AsyncOperation operation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Unlike Unity's AsyncOperation, this one has no completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal string scene;
		internal int frame;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
