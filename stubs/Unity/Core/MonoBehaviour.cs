// Stand-in for Unity's UnityEngine.MonoBehaviour: messages found by reflection (see EngineState), coroutines and Invoke.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awakeCalled, startCalled;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineState.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null) EngineState.StopCoroutine(routine);
		}

		public void Invoke(string methodName, float time) { EngineState.AddInvoke(this, methodName, time); }
	}
}
