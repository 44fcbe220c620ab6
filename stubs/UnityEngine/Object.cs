// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Only one required type is stored. Unity's RequireComponent also has constructors taking
		/// two or three types, so a class cannot require more than one type through a single
		/// attribute here.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type type) { m_Type0 = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		// Unity's "fake null": a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineHost.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (Component c in EngineHost.components.ToArray())
				if (type.IsInstanceOfType(c) && c.gameObject.live && c.gameObject.activeInHierarchy) found.Add(c);
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (type.IsInstanceOfType(go) && go.live && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool inScene = true, activeFlag = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			comps.Add(t);
			EngineHost.objects.Add(this);
		}

		internal bool live { get { return inScene && !destroyed; } }
		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// Unity 4: setting active switches only this object
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			activeFlag = value;
			if (activeInHierarchy) foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) EngineHost.Awake(b);
		}
		public bool CompareTag(string t) { return tag == t; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return comps.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			if (activeInHierarchy) Collect(type, found);
			return found.ToArray();
		}
		void Collect(Type type, List<Component> found)
		{
			if (!activeFlag || destroyed) return;
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in transform.children) child.gameObject.Collect(type, found);
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c); }
		public Component GetComponentInChildren(Type type) { Component[] all = GetComponentsInChildren(type); return all.Length > 0 ? all[0] : null; }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Cloner.SetDefaults(c);
			if (c is MonoBehaviour && activeInHierarchy) EngineHost.Awake((MonoBehaviour)c);
			return c;
		}
		internal void Attach(Component c) { c.gameObject = this; comps.Add(c); EngineHost.components.Add(c); }

		/// <summary>
		/// Path lookup only covers names of the form root/child whose first part names a root
		/// object. Unity also accepts a leading slash to match only root objects; here such a name
		/// finds nothing unless an object is literally named that way.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (go.live && go.activeInHierarchy)
				{
					if (go.name == name) return go;
					int slash = name.IndexOf('/');
					if (slash > 0 && go.transform.parent == null && go.name == name.Substring(0, slash))
					{
						Transform t = go.transform.Find(name.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(go => go.live && go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in comps.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName, -1);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
				EngineHost.Invoke((MonoBehaviour)c, m, args);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value) || !(value is IConvertible)) return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }
		public bool CompareTag(string t) { return owner.tag == t; }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}
}
