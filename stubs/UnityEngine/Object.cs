// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain C#, enough for the project's scripts to run under Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name { get { return objectName; } set { objectName = value; } }

		// Unity's null: a destroyed object compares equal to null and is false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T t && !c.destroyed) return t;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;
		internal bool keepOnLoad;
		readonly Transform m_transform;

		/// <summary>
		/// Any string is accepted here; Unity throws when a tag the project does not define is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.gameObject = this;
			this.components.Add(m_transform);
			Host.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }
		/// <summary>
		/// Children on inactive objects are searched too. Unity's GetComponentInChildren skips
		/// inactive GameObjects unless includeInactive is true.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in m_transform.children) { T t = child.gameObject.GetComponentInChildren<T>(); if (t != null) return t; }
			return default(T);
		}
		/// <summary>
		/// Components on inactive children are included, unlike Unity's default, which leaves them
		/// out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> l = new List<T>(GetComponents<T>());
			foreach (Transform child in m_transform.children) l.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return l.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			// Inactive parents are searched too, unlike Unity's default, which skips inactive
			// GameObjects.
			for (Transform t = m_transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Host.Create(type);
			c.gameObject = this;
			components.Add(c);
			Host.Refresh(this);
			return c;
		}

		/// <summary>
		/// Only the whole name is matched. Unity's Find also resolves a path such as "A/B", which
		/// finds nothing here.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.LiveObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in Host.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public new string name { get { return owner.name; } }
		public bool CompareTag(string t) { return owner.tag == t; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public override string ToString() { return owner.name + " (" + GetType().Name + ")"; }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		// Messages already delivered: Awake, OnEnable (without its OnDisable), Start.
		internal bool awoken, enableSent, started;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; Host.Refresh(gameObject); }
		}
		internal bool Runs { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }
	}
}
