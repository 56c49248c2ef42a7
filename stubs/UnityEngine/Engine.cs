// Stand-in for UnityEngine (engine): the player loop that Unity runs. The host registers scenes and calls Frame();
// it keeps every GameObject, calls the scripts' magic methods by reflection, runs Invoke, coroutines, scene loads and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		sealed class Invocation { public MonoBehaviour target; public string method; public float due; }

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(int index, bool additive)> loads = new List<(int, bool)>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string sceneName;
		static int frame;

		/// <summary>
		/// Every frame advances exactly 1/30 s, and Time.realtimeSinceStartup moves by that same
		/// step whatever the real clock does; Unity measures real elapsed time instead.
		/// </summary>
		public const float FrameSeconds = 1f / 30f;
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> AllGameObjects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		public static void ClearScenes() { scenes.Clear(); }

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			objects.Clear();
			loads.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			frame = 0;
			sceneName = null;
			QuitRequested = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Input.Reset();
			Physics.gravity = Physics.defaultGravity;
			Application.logCallback = null;
		}

		public static void Frame()
		{
			frame++;
			Time.realtimeSinceStartup += FrameSeconds;
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			FlushDestroy();
			while (loads.Count > 0)
			{
				(int index, bool additive) = loads[0];
				loads.RemoveAt(0);
				Load(index, additive);
			}
			StartScripts();
			// FixedUpdate runs once per frame here, and physics steps by the whole scaled frame
			// time, unlike Unity, which runs FixedUpdate zero or more times at
			// Time.fixedDeltaTime. At timeScale 0 both skip it.
			if (Time.deltaTime > 0f)
			{
				Phase("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Phase("Update");
			RunCoroutines(false);
			RunInvokes();
			PostRender();
			RunCoroutines(true);
			FlushDestroy();
		}

		// ---- scenes

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		internal static void RequestLoad(int index, bool additive)
		{
			if (index < 0 || index >= scenes.Count) Debug.Write(LogType.Error, "Level couldn't be loaded because it has not been added to the build settings", "");
			else loads.Add((index, additive));
		}

		static void Load(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in objects.ToArray())
					if (g.transform.par == null) DestroyNow(g);
				sceneName = scenes[index].name;
			}
			try { scenes[index].build(); }
			catch (Exception e) { Debug.Exception(e); }
		}

		// ---- script calls

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Calls the named method (any visibility) if the script has it; the argument is passed when it takes one.
		internal static bool Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.Exception(e.InnerException ?? e); }
			return true;
		}

		internal static void SendAll(GameObject g, string name, object arg)
		{
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Send(mb, name, arg);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.comps)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour mb) { return mb.on && mb.go.activeInHierarchy; }

		static void StartScripts()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.startDone && mb.awakeDone && Live(mb))
					{
						mb.startDone = any = true;
						Send(mb, "Start");
					}
			}
		}

		static void Phase(string name)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.startDone && Live(mb)) Send(mb, name);
		}

		static void PostRender()
		{
			foreach (GameObject g in objects.ToArray())
			{
				Camera cam = g.GetComponent<Camera>();
				if (cam == null || !cam.on || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour && Live((MonoBehaviour)c)) Send((MonoBehaviour)c, "OnPostRender");
			}
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationQuit");
		}

		// ---- components and activation

		internal static Component AddComponent(GameObject g, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.required) == null) AddComponent(g, r.required);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.comps.Add(c);
			if (c is MonoBehaviour && g.activeInHierarchy) Wake((MonoBehaviour)c);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awakeDone)
			{
				mb.awakeDone = true;
				Send(mb, "Awake");
			}
			if (mb.on) Send(mb, "OnEnable");
		}

		static List<GameObject> Subtree(GameObject g)
		{
			List<GameObject> all = new List<GameObject> { g };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform k in all[i].transform.kids) all.Add(k.go);
			return all;
		}

		// Runs a change of active state or parent, then Awake/OnEnable or OnDisable for every object whose activeInHierarchy changed.
		internal static void ChangeHierarchy(GameObject g, Action change)
		{
			List<GameObject> sub = Subtree(g);
			bool[] was = sub.Select(x => x.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = sub[i].activeInHierarchy;
				if (now == was[i] || sub[i].destroyed) continue;
				foreach (Component c in sub[i].comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (now) Wake(mb);
					else Sleep(mb);
				}
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.awakeDone && mb.on) Send(mb, "OnDisable");
			foreach (Coroutine co in routines)
				if (co.owner == mb) co.done = true;
		}

		// ---- Instantiate: copies the objects, components and children; references inside the copy are remapped.

		internal static GameObject Clone(GameObject original, Action<GameObject> place)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(original, null, map, pairs, made);
			root.name = original.name + "(Clone)";
			root.transform.lp = original.transform.position;
			root.transform.lr = original.transform.rotation;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			if (place != null) place(root);
			foreach (GameObject g in made)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			return root;
		}

		static GameObject CloneTree(GameObject a, Transform parent, Dictionary<Object, Object> map,
			List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject b = new GameObject(a.name);
			made.Add(b);
			b.active = a.active;
			b.tag = a.tag;
			map[a] = b;
			map[a.transform] = b.transform;
			b.transform.lp = a.transform.lp;
			b.transform.lr = a.transform.lr;
			b.transform.ls = a.transform.ls;
			if (parent != null)
			{
				b.transform.par = parent;
				parent.kids.Add(b.transform);
			}
			foreach (Component c in a.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = b;
				b.comps.Add(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform k in a.transform.kids.ToArray())
				if (!k.destroyed) CloneTree(k.go, b.transform, map, pairs, made);
			return b;
		}

		static void CopyFields(Component a, Component b, Dictionary<Object, Object> map)
		{
			Behaviour ba = a as Behaviour;
			if (ba != null) ((Behaviour)b).on = ba.on;
			for (Type t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				CopyDeclaredFields(t, a, b, map, 0);
		}

		static void CopyDeclaredFields(Type t, object a, object b, Dictionary<Object, Object> map, int depth)
		{
			// Private fields without [SerializeField] are copied too, whereas Unity's Instantiate
			// copies only serialized fields, so a clone here also carries runtime-only private
			// state.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(b, Remap(f.GetValue(a), map, depth));
		}

		// Unity-like copy of a field value: references into the copied objects are remapped; arrays, lists and
		// the game's [Serializable] classes are copied; anything else is shared.
		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object m) ? m : o;
			Type type = v.GetType();
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) list.Add(Remap(x, map, depth + 1));
				return list;
			}
			if (type.IsClass && depth < 8 && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false))
			{
				bool plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
				object copy = plain ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType) CopyDeclaredFields(t, v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		// ---- Destroy: deferred to the end of the frame.

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !doomed.Contains(obj)) doomed.Add(obj);
		}

		static void FlushDestroy()
		{
			while (doomed.Count > 0)
			{
				Object[] batch = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if (g != null)
			{
				List<GameObject> sub = Subtree(g);
				foreach (GameObject x in sub)
					if (x.activeInHierarchy)
						foreach (Component c in x.comps.ToArray())
							if (c is MonoBehaviour && ((MonoBehaviour)c).awakeDone && ((MonoBehaviour)c).on) Send((MonoBehaviour)c, "OnDisable");
				foreach (GameObject x in sub)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awakeDone) Send((MonoBehaviour)c, "OnDestroy");
				foreach (GameObject x in sub)
				{
					x.destroyed = true;
					foreach (Component c in x.comps) c.destroyed = true;
				}
				if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
				objects.RemoveAll(x => x.destroyed);
			}
			else if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awakeDone && comp.go != null)
				{
					if (mb.on && comp.go.activeInHierarchy) Send(mb, "OnDisable");
					Send(mb, "OnDestroy");
				}
				comp.destroyed = true;
				if (comp.go != null) comp.go.comps.Remove(comp);
			}
			else if (comp == null) o.destroyed = true;
		}

		// ---- Invoke and coroutines

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new Invocation { target = mb, method = method, due = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.target == mb && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
			{
				invokes.Remove(inv);
				if (inv.target.destroyed) continue;
				if (!Send(inv.target, inv.method))
					Debug.Write(LogType.Error, "Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.", "");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			if (mb.go == null || mb.destroyed || !mb.go.activeInHierarchy)
			{
				Debug.Write(LogType.Error, "Coroutine couldn't be started because the game object is inactive!", "");
				co.done = true;
				return co;
			}
			Step(co);
			if (!co.done) routines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.Exception(e);
				return;
			}
			// Only WaitForEndOfFrame is told apart here. Any other yielded value, such as a wait
			// for seconds or another coroutine, resumes the routine on the next frame, where Unity
			// would wait.
			co.atEndOfFrame = co.routine.Current is WaitForEndOfFrame;
			co.frame = frame;
		}

		// Resumes routines that yielded null/0 in an earlier frame, or (atEndOfFrame) WaitForEndOfFrame.
		static void RunCoroutines(bool atEndOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.atEndOfFrame != atEndOfFrame || (!atEndOfFrame && co.frame >= frame)) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) co.done = true;
				else Step(co);
			}
			routines.RemoveAll(co => co.done);
		}
	}
}
