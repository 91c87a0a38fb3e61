// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityAction: a plain list of parameterless listeners.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}
