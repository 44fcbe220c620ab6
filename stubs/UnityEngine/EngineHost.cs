// Stand-in for the Unity engine: the player loop (frames, time, coroutines, messages) and the host's door into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> ready;
		internal bool done, endOfFrame;
	}

	public static class EngineHost
	{
		public static float FrameTime = 1f / 60f;
		public static Action<string, object[]> ExternalCall;
		public static Action<string> LoadLevel, AndroidCall, Error;
		public static string PlayerLogPath;
		public static List<GuiControlRecord> Controls { get { return GUI.Controls; } }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		static double physicsTime;

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; go.comps.ForEach(c => c.destroyed = true); }
			objects.Clear(); components.Clear(); coroutines.Clear(); destroys.Clear(); resources.Clear(); pendingLevel = null;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; Time.timeScale = 1f; physicsTime = 0;
			Input.Reset(); GUI.Reset(); GUILayout.Reset();
			Screen.Reset(); Application.Reset();
		}

		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		public static void RegisterResource(string path, Object obj) { resources[path] = obj; }

		public static void SetMousePosition(Vector3 screenPosBottomLeft) { Input.SetMousePosition(screenPosBottomLeft); }
		public static void SetMouseButton(int button, bool held) { Input.SetMouseButton(button, held); }
		public static void PressKey(KeyCode key, char character = '\0') { Input.PressKey(key, character); }
		public static void TypeText(string text) { Input.TypeText(text); }

		public static void Frame()
		{
			// deltaTime here is always the fixed FrameTime times timeScale, so every frame lasts
			// the same game time (about 0.0167 s at 1/60 and scale 1), unlike Unity, where it is
			// the measured length of the previous frame, scaled.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// realtimeSinceStartup also moves on by the fixed, unscaled FrameTime each frame,
			// unlike Unity, where it follows the wall clock.
			Time.realtimeSinceStartup += FrameTime;
			Input.BeginFrame();
			StartPending();
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true; // deactivation stops coroutines
				else if (!c.done && (c.ready == null || c.ready())) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Animation a in Live<Animation>()) a.Tick(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "LateUpdate");
			StartPending();
			// The fixed physics steps run here after LateUpdate, one for each whole fixedDeltaTime
			// in the accumulated time, whereas Unity runs them before Update; with FrameTime 1/60
			// and fixedDeltaTime 0.02, most frames take one step and some take none.
			for (physicsTime += Time.deltaTime; physicsTime >= Time.fixedDeltaTime; physicsTime -= Time.fixedDeltaTime)
				Physics.Step(Time.fixedDeltaTime);
			// Unity's OnGUI passes: Layout and the frame's input event, if any, then Layout and Repaint
			Event input = Event.FromInput();
			if (input.type != EventType.Repaint) { GuiPass(new Event { type = EventType.Layout, mousePosition = input.mousePosition }); GuiPass(input); }
			GuiPass(new Event { type = EventType.Layout, mousePosition = input.mousePosition });
			GuiPass(new Event { mousePosition = input.mousePosition });
			GUI.pendingText = null;
			foreach (Coroutine c in coroutines.ToArray())
				if (c.endOfFrame && !c.done) Step(c); // WaitForEndOfFrame: after the frame's GUI
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			Time.frameCount++;
			string level = pendingLevel;
			pendingLevel = null;
			// The level change is handed to the host's LoadLevel callback and is dropped when none
			// is set, unlike Unity, which loads the scene itself.
			if (level != null && LoadLevel != null) LoadLevel(level);
		}

		// ---- engine internals ----
		static void GuiPass(Event e)
		{
			GUI.BeginPass(e);
			foreach (MonoBehaviour b in Behaviours(true))
			{
				MethodInfo m = FindMethod(b.GetType(), "OnGUI", 0);
				if (m == null) continue;
				GUI.BeginBehaviour(b.GetType().Name);
				Invoke(b, m, null);
			}
			GUI.EndPass();
		}
		internal static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components.ToArray())
				if (c is T && !c.destroyed && c.gameObject.live && c.gameObject.activeInHierarchy) list.Add((T)c);
			return list;
		}
		static IEnumerable<MonoBehaviour> Behaviours(bool started)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && (b.started || !started)) yield return b;
		}
		static void StartPending()
		{
			foreach (MonoBehaviour b in Behaviours(false))
				if (!b.started) { Awake(b); b.started = true; Call(b, "Start"); }
		}
		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		// The script's own method by name (public or not, most derived first); parameters: 0, 1, or -1 for either.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (parameters < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameters)) { found = m; break; }
			return methods[key] = found;
		}
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m != null) Invoke(b, m, args.Length == 0 ? null : args);
		}
		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (Exception e) { Report(e); }
		}
		internal static void Report(Exception e)
		{
			string text = e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace;
			Debug.Write("Exception: " + text);
			if (Error != null) Error(text);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		// Runs the coroutine up to its next yield and notes what it waits for.
		static void Step(Coroutine c)
		{
			c.ready = null;
			c.endOfFrame = false;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { float until = Time.time + ((WaitForSeconds)y).seconds; c.ready = () => Time.time >= until; }
				else if (y is WWW) { var w = (WWW)y; c.ready = () => w.isDone; }
				else if (y is Coroutine) { var other = (Coroutine)y; c.ready = () => other.done; }
				else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.ready = () => false; }
				return;
			}
			c.done = true;
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			var comp = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.comps) { c.destroyed = true; components.Remove(c); }
				go.transform.SetParentRaw(null);
				objects.Remove(go);
			}
			else if (comp != null && !(comp is Transform)) { comp.gameObject.comps.Remove(comp); components.Remove(comp); }
			else if (comp != null) return;
			o.destroyed = true;
			coroutines.ForEach(c => { if (!c.owner) c.done = true; });
		}
	}

	// Instantiate's deep copy and the serialized defaults of new components.
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				var copy = (Object)MemberwiseCopy(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, false);
			if (root.activeInHierarchy) foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>()) EngineHost.Awake(b);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, activeFlag = src.activeFlag };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps)
				if (!(c is Transform) && !c.destroyed)
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CopyTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static object MemberwiseCopy(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		// Engine types copy all their state; scripts copy what Unity serializes (public or [SerializeField]).
		static IEnumerable<FieldInfo> Serialized(Type type, bool scriptRulesOnly)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					bool engine = t.Assembly == typeof(Object).Assembly && !scriptRulesOnly;
					if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) yield return f;
				}
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Assembly == typeof(Object).Assembly;
			return PlainSerializable(t);
		}
		// [Serializable] classes of the scripts and the engine's plain classes (GUIStyle, RectOffset, ...), by value.
		static bool PlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool scriptRulesOnly)
		{
			foreach (FieldInfo f in Serialized(src.GetType(), scriptRulesOnly)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v) list.Add(CopyValue(item, map));
				return list;
			}
			if (!PlainSerializable(v.GetType())) return v;
			object copy = MemberwiseCopy(v);
			CopyFields(v, copy, map, v.GetType().Assembly != typeof(Object).Assembly);
			return copy;
		}

		// Unity gives a new component's null serialized fields their defaults.
		internal static void SetDefaults(object o) { SetDefaults(o, 0); }
		static void SetDefaults(object o, int depth)
		{
			if (depth > 5 || o.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (FieldInfo f in Serialized(o.GetType(), true))
			{
				Type t = f.FieldType;
				if (f.GetValue(o) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t)) continue;
				object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
				if (PlainSerializable(t)) SetDefaults(value, depth + 1);
				f.SetValue(o, value);
			}
		}
	}
}
