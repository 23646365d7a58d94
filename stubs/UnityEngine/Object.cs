// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// coroutines. It renders and plays nothing; it keeps the state that the scripts read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be copied here; any other Object fails the cast, while Unity's
			// Instantiate also clones components and assets.
			return Engine.Instantiate((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		readonly Transform ownTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public bool active { get { return activeSelf; } set { activeSelf = value; } }

		internal bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName);
		}

		/// <summary>
		/// The whole name is compared exactly, whereas Unity also reads a name containing "/" as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public AudioSource audio { get { return owner.audio; } }

		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }

		public Camera camera { get { return owner.GetComponent<Camera>(); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public Component GetComponent(string type) { return owner.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.routine == routine) c.done = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		float resumeAt;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready { get { return !done && lastFrame != Engine.frame && Time.time >= resumeAt && (waitFor == null || waitFor.done); } }

		internal void Advance()
		{
			lastFrame = Engine.frame;
			resumeAt = 0;
			waitFor = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (!more) { done = true; return; }
			object y = routine.Current;
			if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) waitFor = (Coroutine)y;
			else if (y is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)y);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
