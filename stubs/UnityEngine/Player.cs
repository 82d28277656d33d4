// Stand-in for the Unity player loop: loads the scenes the host registers, calls the scripts'
// messages in Unity's order (Awake, OnEnable, Start, Update, Invoke, coroutines, OnRenderImage,
// end of frame, Destroy), clones objects for Instantiate and gives serialized fields their defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Player
	{
		/// <summary>
		/// Each frame advances time by this fixed step, scaled by timeScale, rather than by the
		/// real elapsed time as in Unity. So Run(1) gives round(1 / (1/30)) = 30 frames.
		/// </summary>
		internal const float FrameTime = 1f / 30f;

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time, repeat;
		}

		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animation> animations = new List<Animation>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<Exception> errors = new List<Exception>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;
		internal static int frameCount, pendingScene = -1;

		internal static IEnumerable<GameObject> AllObjects()
		{
			return roots.ToArray().SelectMany(r => r.Walk());
		}

		// A new launch of the app: nothing is loaded, time starts at 0 and saved data is read again.
		internal static void Reset()
		{
			Unload();
			errors.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			frameCount = 0;
			PlayerPrefs.store = null;
			Input.Release();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		static void Unload()
		{
			foreach (var r in roots.ToArray()) DestroyNow(r.gameObject);
			roots.Clear();
			behaviours.Clear();
			animations.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			DG.Tweening.DOTween.Clear();
		}

		internal static void LoadScene(int index)
		{
			Unload();
			loading = true;
			try
			{
				scenes[index]();
			}
			finally
			{
				loading = false;
			}
			var objects = AllObjects().ToList();
			foreach (var go in objects)
			{
				foreach (var c in go.components) ApplyDefaults(c, 0);
			}
			foreach (var go in objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray()) Wake(c);
			}
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Animation anim) animations.Add(anim);
		}

		// Awake once, then OnEnable, for a component whose object is active in the hierarchy.
		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour mb) Send(mb, "Awake", null);
			}
			if (b.enabledSelf && !b.live && b.gameObject.activeInHierarchy) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			b.live = true;
			b.OnEngineEnable();
		}

		internal static void Disable(Behaviour b)
		{
			b.live = false;
			b.OnEngineDisable();
		}

		internal static void Activate(GameObject root)
		{
			foreach (var go in root.transform.Walk(false).ToArray())
			{
				foreach (var c in go.components.ToArray()) Wake(c);
			}
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (var go in root.transform.Walk(false).ToArray())
			{
				foreach (var b in go.components.OfType<Behaviour>().ToArray())
				{
					if (b.live) Disable(b);
				}
				foreach (var co in coroutines.Where(co => co.owner.gameObject == go)) co.done = true;
				coroutines.RemoveAll(co => co.done);
			}
		}

		// Calls a message on a script, private methods included; an exception is logged as Unity does.
		internal static object Send(MonoBehaviour target, string name, params object[] args)
		{
			var m = Method(target.GetType(), name);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			var pass = new object[n];
			if (args != null) Array.Copy(args, pass, Math.Min(n, args.Length));
			try
			{
				return m.Invoke(target, n == 0 ? null : pass);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			}
			methods[(type, name)] = found;
			return found;
		}

		// One frame of the loop.
		internal static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToArray())
			{
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			foreach (var b in behaviours.ToArray())
			{
				if (b.live && b.started && !b.destroyed) Send(b, "Update", null);
			}
			// This loop never sends LateUpdate or FixedUpdate, unlike Unity.
			foreach (var a in animations.ToArray()) a.Advance(Time.deltaTime);
			DG.Tweening.DOTween.Update(Time.deltaTime);
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.time) continue;
				if (i.repeat > 0) i.time += i.repeat;
				else invokes.Remove(i);
				if (i.owner.destroyed) invokes.Remove(i);
				else Send(i.owner, i.method, null);
			}
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame) continue;
				if (co.frame < frameCount && Time.time >= co.until) Step(co);
			}
			var image = new RenderTexture();
			foreach (var b in behaviours.ToArray())
			{
				var cam = b.destroyed ? null : b.gameObject.GetComponent<Camera>();
				if (b.live && cam != null && cam.enabled) Send(b, "OnRenderImage", image, null);
			}
			foreach (var co in coroutines.ToArray())
			{
				if (!co.done && co.endOfFrame && co.frame <= frameCount) Step(co);
			}
			foreach (var o in destroyQueue.ToArray())
			{
				destroyQueue.Remove(o);
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c) DestroyComponent(c);
			}
			Input.down = false;
			if (pendingScene >= 0)
			{
				int scene = pendingScene;
				pendingScene = -1;
				LoadScene(scene);
			}
		}

		internal static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		internal static void Step(Coroutine co)
		{
			if (co.done) return;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			co.frame = frameCount;
			co.endOfFrame = false;
			co.until = 0;
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			var wait = co.routine.Current;
			if (wait is WaitForSeconds w) co.until = Time.time + w.seconds;
			else if (wait is WaitForEndOfFrame) co.endOfFrame = true;
		}

		// Every message sent to every active script, e.g. OnApplicationPause or OnApplicationQuit.
		internal static void Broadcast(string name, object value)
		{
			foreach (var b in behaviours.ToArray())
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, name, value);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (var g in go.transform.Walk().ToArray())
			{
				foreach (var c in g.components.ToArray()) Forget(c);
				g.destroyed = true;
			}
			var t = go.transform;
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
			else roots.Remove(t);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.live) Disable(b);
			c.gameObject.components.Remove(c);
			Forget(c);
		}

		/// <summary>
		/// Only marks and unlists the component. No OnDestroy message is sent, whereas Unity sends
		/// OnDestroy to a MonoBehaviour when it is destroyed.
		/// </summary>
		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				behaviours.Remove(mb);
				invokes.RemoveAll(i => i.owner == mb);
				coroutines.RemoveAll(co => co.owner == mb);
			}
			if (c is Animation a) animations.Remove(a);
		}

		// Unity's defaults for serialized fields left null: "" for strings, empty arrays and lists,
		// new instances of [Serializable] classes; object references stay null.
		internal static void ApplyDefaults(object obj, int depth)
		{
			if (depth > 7) return;
			for (var t = obj.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(Player).Assembly; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsNotSerialized) continue;
					var value = f.GetValue(obj);
					var ft = f.FieldType;
					if (value == null)
					{
						if (ft == typeof(string)) value = "";
						else if (ft.IsArray && ft.GetArrayRank() == 1 && Serializable(ft.GetElementType())) value = Array.CreateInstance(ft.GetElementType(), 0);
						else if (IsList(ft) && Serializable(ft.GetGenericArguments()[0])) value = Activator.CreateInstance(ft);
						else if (IsPlainSerializable(ft)) value = Activator.CreateInstance(ft, true);
						else continue;
						f.SetValue(obj, value);
					}
					if (IsPlainSerializable(ft)) ApplyDefaults(value, depth + 1);
					else if (value is Array arr && IsPlainSerializable(ft.GetElementType()))
					{
						for (int i = 0; i < arr.Length; i++)
						{
							if (arr.GetValue(i) == null) arr.SetValue(Activator.CreateInstance(ft.GetElementType(), true), i);
							ApplyDefaults(arr.GetValue(i), depth + 1);
						}
					}
				}
			}
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string) && !t.IsArray;
		}

		static bool Serializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || IsPlainSerializable(t);
		}

		// Instantiate: a copy of a TextAsset, or a clone of a GameObject hierarchy whose references into
		// the original point into the clone.
		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is TextAsset text) return new TextAsset(text.text) { name = text.name + "(Clone)" };
			// Only a TextAsset, GameObject or Component can be cloned here. Any other kind of
			// Object fails this cast with an InvalidCastException, whereas Unity's Instantiate
			// copies any Object.
			var rootGo = original is Component comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = CloneTree(rootGo.transform, parent, map);
			}
			finally
			{
				loading = wasLoading;
			}
			copy.name = rootGo.name + "(Clone)";
			foreach (var pair in map.ToArray())
			{
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			}
			if (!loading && copy.activeInHierarchy) Activate(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(Transform src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.gameObject.tag, active = src.gameObject.active };
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.localPosition;
			go.transform.localScale = src.localScale;
			go.transform.eulerAngles = src.eulerAngles;
			map[src.gameObject] = go;
			map[src] = go.transform;
			foreach (var c in src.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				Register(nc);
				map[c] = nc;
			}
			foreach (var child in src.children) CloneTree(child, go.transform, map);
			return go;
		}

		/// <summary>
		/// Copies every field declared below Component, including private and non-serialized ones,
		/// so plain object references stay shared with the original. Unity's Instantiate copies
		/// only serialized fields.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
			if (src is Behaviour b) ((Behaviour)dst).enabledSelf = b.enabledSelf;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
			var t = value.GetType();
			if (value is Array arr)
			{
				var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				return copy;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (IsPlainSerializable(t))
			{
				var copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
