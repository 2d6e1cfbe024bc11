// Stand-in for the game engine's UnityEngine API (runtime): the frame loop and lifecycle calls,
// messages, coroutines, destroys, cloning with the engine's serialization rules, level loads and
// plain physics, written for this project from the game's callers and the engine's documented
// conventions. It is not the engine maker's code. EngineHost (Host.cs) plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static bool building;
		internal static string levelToLoad;
		internal static AsyncOperation levelOperation;
		internal static double realTime;

		internal static void Clear()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			timedDestroys.Clear();
			touching.Clear();
			building = false;
			levelToLoad = null;
			levelOperation = null;
			realTime = 0;
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			Serial.FillNulls(c, 0);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !building && go.activeInHierarchy && !go.isAsset) Wake(mb);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(root, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, list);
		}

		/// <summary>Calls Awake/OnEnable or OnDisable on an object that just became active or inactive.</summary>
		internal static void Activate(GameObject root, bool on)
		{
			if (building || root.isAsset) return;
			foreach (GameObject go in Subtree(root))
			{
				if (go.destroyed || !ActiveBelow(go, root) || (on && !root.activeInHierarchy)) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (on) Wake(mb);
					else if (mb.awoken)
					{
						if (mb.enabled) Call(mb, "OnDisable", null);
						StopCoroutines(mb);
					}
				}
			}
		}

		static bool ActiveBelow(GameObject go, GameObject root)
		{
			// An Awake may have moved go out from under root; then its own ancestors decide.
			for (Transform t = go.transform; t != null && t != root.transform; t = t.parent)
				if (!t.gameObject.active) return false;
			return true;
		}

		/// <summary>Wakes what a scene build or a level load created, in creation order.</summary>
		internal static void WakeAll()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed) Wake(mb);
				}
			}
		}

		// ---- script calls ----

		/// <summary>Finds a script method by name: one taking the value when it fits, else one without parameters.</summary>
		static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo found, none = null;
			(Type, string, Type) key = (type, name, value == null ? null : value.GetType());
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (found == null && ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) found = m;
					if (ps.Length == 0 && none == null) none = m;
				}
			return methods[key] = found ?? none;
		}

		static bool Has(MonoBehaviour mb, string name) { return FindMethod(mb.GetType(), name, null) != null; }

		/// <summary>Calls a script method, passing the value when the method takes one.</summary>
		internal static void Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value);
			if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Runs a script method; an exception is logged, as the engine does, and play goes on.</summary>
		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine);
		}

		internal static void Send(GameObject go, string name, object value, bool broadcast, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject target in broadcast ? Subtree(go) : new[] { go })
				foreach (Component c in target.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || FindMethod(mb.GetType(), name, value) == null) continue;
					received = true;
					Call(mb, name, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- frames ----

		static List<MonoBehaviour> Live(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.pendingDestroy || go.isAsset || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && mb.awoken && !mb.pendingDestroy && !mb.destroyed && mb.started == startedOnly) list.Add(mb);
				}
			}
			return list;
		}

		internal static void RunAll(string name)
		{
			foreach (MonoBehaviour mb in Live(true))
				if (!mb.destroyed && !mb.pendingDestroy && Has(mb, name)) Call(mb, name, null);
		}

		static void RunStarts()
		{
			// Scripts added by a Start are started in a later pass. After 10 passes, any left over
			// wait for the next RunStarts call of the frame, whereas Unity has no such cap.
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> fresh = Live(false);
				if (fresh.Count == 0) return;
				foreach (MonoBehaviour mb in fresh)
				{
					if (mb.started || mb.destroyed) continue;
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			realTime += dt;
			double scaled = dt * Time.timeScale;
			RunStarts();
			Time.fixedAccumulator += scaled;
			while (Time.fixedDeltaTime > 0 && Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.now = Time.fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunAll("FixedUpdate");
				PhysicsStep();
				RunStarts();
			}
			Time.currentTime += scaled;
			Time.now = Time.currentTime;
			Time.deltaTime = (float)scaled;
			RunStarts();
			RunAll("Update");
			StepCoroutines();
			RunAll("LateUpdate");
			EngineHost.drawn.Clear();
			// OnGUI runs once per frame with a Repaint event only; Unity also calls it for Layout
			// and for each input event.
			Event.current = new Event { type = EventType.Repaint };
			RunAll("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		// ---- destroys and level loads ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Destroying a prefab asset is silently ignored here; Unity refuses it and logs an
			// error.
			if (go != null && go.isAsset) return;
			if (t > 0)
			{
				timedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
				return;
			}
			if (obj is GameObject)
				foreach (GameObject g in Subtree((GameObject)obj)) MarkPending(g);
			else obj.pendingDestroy = true;
			toDestroy.Add(obj);
		}

		static void MarkPending(GameObject go)
		{
			go.pendingDestroy = true;
			foreach (Component c in go.components) c.pendingDestroy = true;
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, double> d in timedDestroys.ToArray())
				if (d.Value <= Time.now + 1e-6)
				{
					timedDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (levelToLoad != null) LoadLevelNow();
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (GameObject g in Subtree(go))
					foreach (Component c in g.components.ToArray())
						Farewell(c as MonoBehaviour, g.activeInHierarchy);
				go.transform.SetParentRaw(null);
				foreach (GameObject g in Subtree(go)) MarkDestroyed(g);
				objects.RemoveAll(o => o.destroyed);
				return;
			}
			Component comp = obj as Component;
			// The Transform is never removed; Unity also forbids destroying it, but logs an error.
			if (comp is Transform) return;
			if (comp != null)
			{
				Farewell(comp as MonoBehaviour, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		static void Farewell(MonoBehaviour mb, bool active)
		{
			if (mb == null || !mb.awoken || mb.destroyed) return;
			if (active && mb.enabled) Call(mb, "OnDisable", null);
			Call(mb, "OnDestroy", null);
			StopCoroutines(mb);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		static void LoadLevelNow()
		{
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep && !go.asset) DestroyNow(go);
			Application.loadedLevelName = level;
			Time.levelStart = Time.currentTime;
			if (levelOperation != null) levelOperation.isDone = true;
			levelOperation = null;
			Action builder;
			if (EngineHost.scenes.TryGetValue(level, out builder)) EngineHost.Build(builder);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = Time.now + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Time.frameCount) return false;
			if (c.wait is WaitForSeconds) return Time.now >= c.until - 1e-6;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- cloning ----

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject root = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) Serial.Copy(pair.Key, pair.Value, map);
			building = wasBuilding;
			root.name = source.name + "(Clone)";
			root.transform.localPosition = place ? position : source.transform.position;
			root.transform.localRotation = place ? rotation : source.transform.rotation;
			if (root.activeInHierarchy) Activate(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// ---- physics ----

		static void PhysicsStep()
		{
			// Contacts come from world bounding boxes overlapping, checked once per fixed step.
			// Unlike Unity, no Rigidbody is needed for messages, nothing is pushed apart, and no
			// Stay or Exit messages are sent.
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && !c.pendingDestroy) all.Add(c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Colliders under one root never meet here; Unity exempts only colliders
					// attached to the same Rigidbody.
					if (a.transform.root == b.transform.root || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendPhysics(a.gameObject, "OnTriggerEnter", b);
						SendPhysics(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						SendPhysics(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						SendPhysics(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendPhysics(GameObject go, string name, object argument)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed) Call(mb, name, argument);
			}
		}
	}

	/// <summary>The engine's serialization rules, used when cloning and when adding components.</summary>
	internal static class Serial
	{
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						yield return f;
		}

		static bool PlainClass(Type t)
		{
			return t.IsClass && !t.IsArray && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool Serializable(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || PlainClass(t)
				|| (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()));
		}

		internal static void FillNulls(object target, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
				if (f.GetValue(target) == null) f.SetValue(target, Empty(f.FieldType, depth));
		}

		static object Empty(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (!PlainClass(t) || depth > 6) return null;
			object o = New(t);
			FillNulls(o, depth + 1);
			return o;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void Copy(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), f.FieldType, map, 0));
		}

		static object Value(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return Empty(t, depth);
			Object o = v as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Type e = a.GetType().GetElementType();
				Array copy = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Value(a.GetValue(i), e, map, depth), i);
				return copy;
			}
			if (!PlainClass(v.GetType())) return v;
			if (depth > 6) return null;
			object c = New(v.GetType());
			foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(c, Value(f.GetValue(v), f.FieldType, map, depth + 1));
			return c;
		}
	}
}
