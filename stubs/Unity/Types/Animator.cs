// Stand-in for Unity's UnityEngine.Animator: keeps bool parameters; the state is "Open" while the Open bool is set, else "Closed", with no transitions.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		private static readonly int openId = StringToHash("Open");
		private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

		public static int StringToHash(string name) {
			int h = 0;
			foreach (char c in name) h = unchecked(h * 31 + c);
			return h;
		}

		public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
		public void SetBool(int id, bool value) => bools[id] = value;
		public bool IsInTransition(int layerIndex) => false;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(GetBool(openId) ? "Open" : "Closed");
	}

	public struct AnimatorStateInfo {
		private readonly string name;

		public AnimatorStateInfo(string name) { this.name = name; }

		public bool IsName(string name) => this.name == name;
	}
}
