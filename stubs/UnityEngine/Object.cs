// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform, Behaviour and MonoBehaviour:
// the members the game calls, with the lifecycle Unity gives them (see DESIGN.md, "The engine stand-in").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's ToString adds the type in parentheses after the name; this stub gives the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) { Engine.pendingDestroys.Add(obj); } }
		/// <summary>
		/// A Component argument throws InvalidCastException in this stub, while Unity accepts it
		/// and keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			// Instantiating a Component throws here, while Unity clones its GameObject and returns
			// the copied component.
			var go = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var clone = Engine.CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map) { if (pair.Key is Component c) { Engine.CopyFields(c, (Component)pair.Value, map); } }
			Engine.roots.Add(clone);
			Engine.Refresh(clone);
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keptOnLoad;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			Attach(transform);
			if (!asset) { Engine.roots.Add(this); }
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); if (c is MonoBehaviour m && !isAsset) { Engine.behaviours.Add(m); } }

		internal void SetActiveQuietly(bool value) { activeSelf = value; }
		public void SetActive(bool value)
		{
			if (activeSelf == value) { return; }
			activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!isAsset) { Engine.Refresh(this); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponentInChildren<T>()
		{
			// The object's own component is returned even when the object is inactive, while
			// Unity's GetComponentInChildren skips inactive objects, this one included.
			var found = GetComponent(typeof(T));
			if (found != null) { return (T)(object)found; }
			foreach (var child in transform.children.ToList())
			{
				if (child.gameObject.activeInHierarchy)
				{
					var c = child.gameObject.GetComponentInChildren<T>();
					if (c != null) { return c; }
				}
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return _parent; }
			// localPosition stays as it is in this stub, while Unity's parent setter keeps the
			// world position and changes localPosition.
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				if (value != null) { value.children.Add(this); Engine.roots.Remove(gameObject); }
				else if (!gameObject.isAsset) { Engine.roots.Add(gameObject); }
				if (!gameObject.isAsset) { Engine.Refresh(gameObject); }
			}
		}
		internal void SetParentQuietly(Transform value) { _parent = value; value.children.Add(this); }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.gameObject.destroyed && c.gameObject.name == part);
				if (t == null) { return null; }
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it false calls no OnDisable and stops no Update, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public void StopCoroutine(Coroutine coroutine) { if (coroutine != null) { coroutine.done = true; } }
		public void StopAllCoroutines() { foreach (var c in coroutines) { c.done = true; } }

	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int steppedFrame = -1;
		internal double resumeAt;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
