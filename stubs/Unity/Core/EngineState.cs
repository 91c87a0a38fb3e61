// Stand-in for Unity's player loop internals: the scene's roots, live behaviours, messages by reflection, coroutines, Invoke timers and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class EngineState {
		internal class Timer { internal MonoBehaviour owner; internal string method; internal double due; internal int frame; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static double now;
		internal static bool inStep, endOfFrame;
		internal static string pendingScene;

		#region Scene
		internal static void AddRoot(GameObject go) { go.sceneRoot = true; roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { go.sceneRoot = false; roots.Remove(go); }

		// Every object of the scene, roots in order, each followed by its descendants.
		internal static List<GameObject> SceneObjects() {
			var all = new List<GameObject>();
			var stack = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0) {
				Transform t = stack.Pop();
				all.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return all;
		}

		// Called after an object's active state or parent changed: wakes what became active, stops coroutines of what became inactive.
		internal static void ActiveChanged(GameObject go, bool was) {
			bool isActive = go.activeInHierarchy;
			if (isActive && !was) Awaken(go);
			else if (was && !isActive) StopIn(go);
		}

		static void Awaken(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awakeCalled && !mb.isDestroyed && go.activeInHierarchy) Awake(mb);
			foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeInHierarchy) Awaken(t.gameObject);
		}

		static void StopIn(GameObject go) {
			foreach (Component c in go.components) if (c is MonoBehaviour mb) StopAll(mb);
			foreach (Transform t in go.transform.children) StopIn(t.gameObject);
		}

		/// <summary>
		/// Only Awake is sent on activation; this stub never sends OnEnable or OnDisable, which
		/// Unity sends when a behaviour or its object becomes active or inactive.
		/// </summary>
		internal static void Awake(MonoBehaviour mb) { mb.awakeCalled = true; Message(mb, "Awake"); }

		internal static void Forget(MonoBehaviour mb) {
			behaviours.Remove(mb);
			StopAll(mb);
			timers.RemoveAll(t => ReferenceEquals(t.owner, mb));
		}

		internal static void LoadScene(string name) {
			foreach (GameObject go in roots.ToArray())
				if (!go.keepOnLoad && (go.hideFlags & HideFlags.DontSave) != HideFlags.DontSave) go.DestroyHierarchy();
			Simulator.CurrentScene = name;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			Simulator.SceneBuilder?.Invoke(name);
		}
		#endregion

		#region Messages
		static MethodInfo FindMethod(Type type, string name, int parameters) {
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[(type, name, parameters)] = found;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args) {
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(e.ToString()); }
			return null;
		}

		// Calls a parameterless message if the behaviour has it; a returned IEnumerator (Start as coroutine) is started.
		internal static void Message(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null && Call(mb, m, null) is IEnumerator routine && !mb.isDestroyed) mb.StartCoroutine(routine);
		}

		internal static bool SendTo(MonoBehaviour mb, string name, object[] args) {
			MethodInfo m = args == null ? null : FindMethod(mb.GetType(), name, 1);
			if (m != null) {
				Type p = m.GetParameters()[0].ParameterType;
				if (args[0] == null ? !p.IsValueType : p.IsInstanceOfType(args[0])) { Call(mb, m, args); return true; }
			}
			m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			Call(mb, m, null);
			return true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) {
			if (FindMethod(mb.GetType(), method, 0) == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
			else timers.Add(new Timer { owner = mb, method = method, due = now + time, frame = Time.frameCount });
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co) {
			co.done = true;
			coroutines.Remove(co);
		}

		static void StopAll(MonoBehaviour mb) {
			foreach (Coroutine co in coroutines.ToArray()) if (ReferenceEquals(co.owner, mb)) StopCoroutine(co);
		}

		// Runs the routine up to its next yield and records what it waits for.
		static void Advance(Coroutine co) {
			while (true) {
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e) {
					Debug.LogError(e.ToString());
					for (Coroutine c = co; c != null; c = c.parent) StopCoroutine(c);
					return;
				}
				if (co.done) return;
				if (!more) {
					StopCoroutine(co);
					if (co.parent != null && !co.parent.done) Advance(co.parent);
					return;
				}
				object yielded = co.routine.Current;
				if (yielded is IEnumerator nested) yielded = StartCoroutine(co.owner, nested);
				if (yielded is Coroutine child) {
					if (child.done) continue;
					child.parent = co;
					co.wait = Coroutine.Wait.Child;
					return;
				}
				co.frame = Time.frameCount;
				co.wait = Coroutine.Wait.Frame;
				if (yielded is WaitForSeconds w) { co.wait = Coroutine.Wait.Seconds; co.until = now + w.seconds; }
				else if (yielded is WaitForEndOfFrame) { co.wait = Coroutine.Wait.EndOfFrame; if (!inStep || endOfFrame) co.frame++; }
				else if (yielded is AsyncOperation op) { co.wait = Coroutine.Wait.Operation; co.operation = op; }
				return;
			}
		}

		static bool Due(Coroutine co) {
			int frame = Time.frameCount;
			switch (co.wait) {
				case Coroutine.Wait.EndOfFrame: return endOfFrame && frame >= co.frame;
				case Coroutine.Wait.Child: return false;
				case Coroutine.Wait.Seconds: return !endOfFrame && frame > co.frame && now + 1e-5 >= co.until;
				case Coroutine.Wait.Operation: return !endOfFrame && frame > co.frame && co.operation.isDone;
				default: return !endOfFrame && frame > co.frame;
			}
		}

		static void ResumeDue() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || !Due(co)) continue;
				if (co.owner.isDestroyed || !co.owner.gameObject.activeInHierarchy) StopCoroutine(co);
				else Advance(co);
			}
		}
		#endregion

		#region Frame
		internal static void Step(float seconds) {
			inStep = true;
			now += seconds;
			Time.deltaTime = seconds;
			Time.frameCount++;
			Input.BeginFrame();
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour mb in live) if (!mb.startCalled && Runs(mb)) { mb.startCalled = true; Message(mb, "Start"); }
			// FixedUpdate runs once per Step with the same delta as Update; Unity runs it on a
			// fixed timestep, zero or several times per frame.
			foreach (MonoBehaviour mb in live) if (mb.startCalled && Runs(mb)) Message(mb, "FixedUpdate");
			// No LateUpdate is sent after this, unlike Unity, which calls it after every Update.
			foreach (MonoBehaviour mb in live) if (mb.startCalled && Runs(mb)) Message(mb, "Update");
			// Load progress rises by a fixed 0.3 each later Step and stops at 0.9, unlike Unity's
			// real loading progress: a load started in frame 4 reads 0.3, 0.6 and 0.9 in frames 5
			// to 7, and with allowSceneActivation set it loads its scene near the end of frame 7's
			// Step.
			foreach (AsyncOperation op in loads) if (op.frame < Time.frameCount) op.progress = Math.Min(0.9f, op.progress + 0.3f);
			ResumeDue();
			foreach (Timer t in timers.ToArray()) {
				if (t.frame >= Time.frameCount || now + 1e-5 < t.due || !timers.Remove(t)) continue;
				if (!t.owner.isDestroyed) Message(t.owner, t.method);
			}
			endOfFrame = true;
			ResumeDue();
			endOfFrame = false;
			Input.EndFrame();
			foreach (AsyncOperation op in loads.ToArray()) {
				if (op.progress < 0.9f || !op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadScene(op.scene);
				op.progress = 1f;
				op.isDone = true;
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			inStep = false;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.isDestroyed && mb.awakeCalled && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void Reset() {
			foreach (GameObject go in roots.ToArray()) go.DestroyHierarchy();
			foreach (Object asset in Resources.assets.Values) if (asset is GameObject prefab) prefab.DestroyHierarchy();
			Resources.assets.Clear();
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); timers.Clear(); loads.Clear(); sceneNames.Clear();
			now = 0;
			inStep = endOfFrame = false;
			pendingScene = null;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.Reset();
		}
		#endregion
	}
}
