// Stand-in for Unity's player loop: activation (Awake/OnEnable/OnDisable), Start/Update, coroutines,
// end-of-frame destroys and Instantiate's deep clone. Host (below) is the small API the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> magic = new Dictionary<(Type, string), MethodInfo>();

		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m;
			var key = (b.GetType(), method);
			if (!magic.TryGetValue(key, out m))
			{
				for (var t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				}
				magic[key] = m;
			}
			if (m == null) { return; }
			try
			{
				var result = m.Invoke(b, args);
				// Any message that returns IEnumerator runs as a coroutine in this stub, while
				// Unity does this for Start but not for Awake or Update.
				if (result is IEnumerator routine && b.gameObject.activeInHierarchy) { b.StartCoroutine(routine); }
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.children.ToList())
			{
				foreach (var g in Tree(child.gameObject)) { yield return g; }
			}
		}

		// Brings every behaviour under go in line with its object's active state.
		internal static void Refresh(GameObject go)
		{
			foreach (var g in Tree(go).ToList())
			{
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.destroyed) { continue; }
					if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
					if (g.activeInHierarchy && b.enabled && !b.isOn) { b.isOn = true; Call(b, "OnEnable"); }
					else if (!g.activeInHierarchy && b.isOn)
					{
						b.isOn = false;
						b.StopAllCoroutines();
						Call(b, "OnDisable");
					}
				}
			}
		}

		internal static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name, true);
			go.SetActiveQuietly(original.activeSelf);
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			if (parent != null) { go.transform.SetParentQuietly(parent); }
			foreach (var c in original.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.components.Add(copy);
				copy.gameObject = go;
				map[c] = copy;
			}
			foreach (var child in original.transform.children.Where(c => !c.gameObject.destroyed))
			{
				CloneTree(child.gameObject, go.transform, map);
			}
			if (parent == null)
			{
				foreach (var g in Tree(go))
				{
					g.isAsset = false;
					behaviours.AddRange(g.components.OfType<MonoBehaviour>());
				}
			}
			return go;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component)) { return false; }
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) { return false; }
			var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// List<T> fields and [Serializable] classes are not copied here, and public
			// [NonSerialized] fields are, the reverse of what Unity's serializer does in both
			// cases.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(f)) { yield return f; }
				}
			}
		}

		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (var f in Fields(from.GetType()))
			{
				var value = f.GetValue(from);
				if (value is Object o && map.TryGetValue(o, out var mapped)) { value = mapped; }
				else if (value is Array a) { value = a.Clone(); }
				f.SetValue(to, value);
			}
		}

		internal static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more || c.done) { c.done = true; c.owner.coroutines.Remove(c); return; }
			var current = c.routine.Current;
			c.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds - 1e-6 : 0;
			if (current is Coroutine inner) { c.waitFor = inner; }
			else if (current is IEnumerator nested) { c.waitFor = c.owner.StartCoroutine(nested); }
		}

		static bool Ready(Coroutine c)
		{
			if (c.done || c.steppedFrame == frame || c.owner.destroyed) { return false; }
			if (c.waitFor != null) { return c.waitFor.done; }
			return Time.time >= c.resumeAt;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return behaviours.Where(b => !b.destroyed && b.isOn && b.gameObject.activeInHierarchy).ToList();
		}

		internal static void Frame(GameObject tapped)
		{
			frame++;
			Time.time += Time.deltaTime;
			if (tapped != null) { Host.Deliver(tapped); }
			foreach (var b in Live().Where(b => !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			// Only isOn is checked, so a behaviour whose enabled field is set false after it was
			// switched on keeps getting Update, unlike Unity, which stops calling it.
			foreach (var b in Live()) { if (b.isOn) { Call(b, "Update"); } }
			foreach (var b in Live())
			{
				foreach (var c in b.coroutines.ToList()) { if (Ready(c) && b.isOn) { Step(c); } }
			}
			ProcessDestroys();
		}

		internal static void ProcessDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				var list = pendingDestroys.ToList();
				pendingDestroys.Clear();
				foreach (var obj in list)
				{
					if (obj.destroyed) { continue; }
					// Destroying a Component rather than a GameObject throws InvalidCastException
					// in this stub, while Unity removes just that component.
					var go = (GameObject)obj;
					var tree = Tree(go).ToList();
					foreach (var b in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
					{
						if (b.isOn) { b.isOn = false; b.StopAllCoroutines(); Call(b, "OnDisable"); }
					}
					foreach (var b in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
					{
						if (b.awoken) { Call(b, "OnDestroy"); }
						b.StopAllCoroutines();
						behaviours.Remove(b);
					}
					foreach (var g in tree)
					{
						g.destroyed = true;
						foreach (var c in g.components) { c.destroyed = true; }
					}
					go.transform.parent?.children.Remove(go.transform);
					roots.Remove(go);
				}
			}
		}

		internal static void DestroyNotKept()
		{
			foreach (var go in roots.ToList()) { if (!go.keptOnLoad) { Object.Destroy(go); } }
		}
	}

	/// <summary>The host's part (not Unity's): frames, taps, pause, quit, network, and the live roots.</summary>
	public static class Host
	{
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) { Engine.Frame(null); } }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / Time.deltaTime)); }

		/// <summary>Taps go: OnPointerDown, OnPointerUp, OnPointerClick on its components, in one frame.</summary>
		public static void Tap(GameObject go) { Engine.Frame(go); }

		internal static void Deliver(GameObject go)
		{
			if (!go || !go.activeInHierarchy) { return; }
			var data = new PointerEventData();
			// Only this object's own handlers run, while Unity's EventSystem passes the event up
			// to the nearest ancestor with a handler when the object has none.
			foreach (var h in go.components.OfType<IPointerDownHandler>().ToList()) { h.OnPointerDown(data); }
			foreach (var h in go.components.OfType<IPointerUpHandler>().ToList()) { h.OnPointerUp(data); }
			foreach (var h in go.components.OfType<IPointerClickHandler>().ToList()) { h.OnPointerClick(data); }
		}

		/// <summary>Whether go takes taps (it has a pointer handler).</summary>
		public static bool TakesTaps(GameObject go) { return go.components.Any(c => c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerClickHandler); }

		public static void Pause()
		{
			foreach (var b in Engine.behaviours.Where(b => b.awoken).ToList()) { Engine.Call(b, "OnApplicationPause", true); }
			foreach (var b in Engine.behaviours.Where(b => b.awoken && !b.destroyed).ToList()) { Engine.Call(b, "OnApplicationPause", false); }
		}

		public static void Quit()
		{
			foreach (var b in Engine.behaviours.Where(b => b.awoken).ToList()) { Engine.Call(b, "OnApplicationQuit"); }
		}

		public static void SetNetwork(bool on)
		{
			Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		/// <summary>The name of every clip an AudioSource has played, in order.</summary>
		public static readonly List<string> SoundsPlayed = new List<string>();

		public static IReadOnlyList<GameObject> Roots { get { return Engine.roots.Where(g => !g.destroyed).ToList(); } }

		/// <summary>Every live object below the roots, in hierarchy order.</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			return Roots.SelectMany(Engine.Tree).Where(g => !g.destroyed);
		}
	}
}
