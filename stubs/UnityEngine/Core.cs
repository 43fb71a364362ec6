// Stands in for the Unity engine's scene objects: Object, GameObject, components, scripts, coroutines, assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		// a destroyed object equals null
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }
		public static void Destroy(Object obj) { if (obj) Host.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}
		// a live component on an object active in the hierarchy
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject root in Host.roots.ToArray())
			{
				T found = Host.Find<T>(root);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal bool _activeSelf = true;
		internal bool template, kept;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		// a new root of the current scene, active
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool root)
		{
			_name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			if (root) Host.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf) return false;
				Transform p = transform.parent;
				return (object)p == null ? !template : p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (value == _activeSelf || destroyed) return;
			_activeSelf = value;
			Host.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)Host.AddComponent(this, typeof(T)); }
		// by name, to every script of the object, with 0 or 1 argument; no receiver is fine
		public void SendMessage(string methodName, object value = null) { Host.SendMessage(this, methodName, value); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	// positions ignore rotation; world = parents' positions plus local scaled by the parents' scales
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		// setting it keeps localPosition as it is
		public Transform parent { get { return _parent; } set { Host.SetParent(this, value); } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform root { get { return (object)_parent == null ? this : _parent.root; } }
		public Vector3 lossyScale { get { return (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return (object)_parent == null ? localPosition : _parent.position + Vector3.Scale(localPosition, _parent.lossyScale); }
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken, isOn, started;
		// toggles OnEnable/OnDisable and Update
		public bool enabled
		{
			get { return _enabled; }
			set { if (value == _enabled) return; _enabled = value; Host.RefreshOne(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// runs to its first yield at once
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { routine.done = true; Host.coroutines.Remove(routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class AudioSource : Behaviour { }

	public class Material : Object
	{
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(string name) { _name = name; }
		public Material(Material source) { _name = source.name; colors = new Dictionary<string, Color>(source.colors); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class YieldInstruction { }

	// waits in scaled game time
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, atEndOfFrame;
		internal int resumeFrame, endOfFrame;
		internal double resumeTime;
		internal Coroutine waitFor;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
