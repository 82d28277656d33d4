// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects that the frame loop in Player.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override string ToString() { return name; }

		/// <summary>
		/// Only queues the object. The queue is emptied near the end of Player.Frame, after
		/// OnRenderImage and end-of-frame coroutines, whereas Unity destroys objects after the
		/// Update loop and before rendering.
		/// </summary>
		public static void Destroy(Object obj) { Player.destroyQueue.Add(obj); }

		public static Object Instantiate(Object original) { return Player.Clone(original, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Player.Clone(original, parent); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Player.roots.Add(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if (Player.loading) return;
			if (!was && activeInHierarchy) Player.Activate(this);
			else if (was && !activeInHierarchy) Player.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Player.Register(c);
			Player.ApplyDefaults(c, 0);
			if (!Player.loading && activeInHierarchy) Player.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var go in transform.Walk(includeInactive))
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			}
			return list.ToArray();
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// A message with no receiver is silently skipped here, while Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
			{
				if (!c.destroyed) Player.Send(c, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		internal bool awoken, live;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (Player.loading || !awoken || !gameObject.activeInHierarchy) return;
				if (value) Player.Enable(this);
				else Player.Disable(this);
			}
		}

		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void OnEngineEnable() { Player.Send(this, "OnEnable", null); }
		internal override void OnEngineDisable() { Player.Send(this, "OnDisable", null); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Player.invokes.Any(i => i.owner == this && i.method == methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var routine = (IEnumerator)Player.Send(this, methodName, value);
			if (routine == null) return null;
			var co = new Coroutine { owner = this, routine = routine };
			Player.coroutines.Add(co);
			Player.Step(co);
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until;
		internal bool endOfFrame, done;
	}

	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Player.roots.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Player.roots.Add(this);
			if (worldPositionStays) position = world;
			if (Player.loading) return;
			if (!was && gameObject.activeInHierarchy) Player.Activate(gameObject);
			else if (was && !gameObject.activeInHierarchy) Player.Deactivate(gameObject);
		}

		/// <summary>
		/// Only adds the parents' local positions and ignores their rotation and scale, which Unity
		/// applies.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { euler = eulerAngles }; }
			set { eulerAngles = value.euler; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<GameObject> Walk(bool includeInactive = true)
		{
			if (destroyed) yield break;
			yield return gameObject;
			foreach (var c in children.ToArray())
			{
				if (!includeInactive && !c.gameObject.activeSelf) continue;
				foreach (var g in c.Walk(includeInactive)) yield return g;
			}
		}
	}
}
