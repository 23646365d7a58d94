// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, Cursor, and the host part
// (Engine) that builds nothing itself but steps frames in Unity's order, feeds input and keeps what a
// player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float deltaTime { get; internal set; }

		public static float time { get { return (float)now; } }

		/// <summary>
		/// This stub returns the stepped game time, where Unity's realtimeSinceStartup is
		/// wall-clock time since the player started.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
	}

	public enum KeyCode { None, Escape, R }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static readonly bool[] buttons = new bool[3], lastButtons = new bool[3];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static Vector2[] touches = new Vector2[0];

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return buttons[button]; }

		public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 1280 by 720 here, whereas Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }

		public static bool showCursor = true;
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		/// <summary>
		/// Only the texture is kept; the hotspot and cursor mode are ignored, unlike Unity, which
		/// uses them to place and draw the cursor.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Engine.CursorTexture = texture; }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		/// <summary>
		/// Nothing closes here; the host just sets QuitRequested, while Unity's Application.Quit
		/// ends the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>
		/// The body is empty, so nothing is drawn, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// The host's part: steps one frame, clears the scene, feeds input and keeps what the engine shows.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<GameObject> hovered = new HashSet<GameObject>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static double fixedTime;

		public static bool QuitRequested;
		public static Texture2D CursorTexture;
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void SetMouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }

		public static void SetMouseButton(int button, bool down) { Input.buttons[button] = down; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}

		public static void SetTouches(params Vector2[] positions) { Input.touches = positions; }

		/// <summary>Takes an object out of the scene so that it serves only as a template for Instantiate.</summary>
		public static void MakePrefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		/// <summary>The sprites that a controller shows, as the inspector offers them to a Sprite field.</summary>
		public static Sprite[] Frames(RuntimeAnimatorController controller) { return (Sprite[])controller.frames.Clone(); }

		public static void Clear()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			hovered.Clear();
			Errors.Clear();
			frame = 0;
			fixedTime = 0;
			Time.now = 0;
			Time.deltaTime = 0;
			Input.mouse = Vector3.zero;
			Array.Clear(Input.buttons, 0, 3);
			Array.Clear(Input.lastButtons, 0, 3);
			Input.keys.Clear();
			Input.lastKeys.Clear();
			Input.touches = new Vector2[0];
			Screen.showCursor = true;
			QuitRequested = false;
			CursorTexture = null;
			Random.source = new System.Random(0);
		}

		public static void Step(float dt)
		{
			frame++;
			Wake();
			Time.deltaTime = dt;
			Time.now += dt;
			for (fixedTime += dt; fixedTime >= 0.02 - 1e-6; fixedTime -= 0.02)
			{
				Time.deltaTime = 0.02f;
				Broadcast("FixedUpdate");
				Time.deltaTime = dt;
			}
			MouseEvents();
			Broadcast("Update");
			RunCoroutines();
			foreach (Component c in Live())
				if (c is Animator && ((Animator)c).enabled) ((Animator)c).Advance(dt);
			Broadcast("LateUpdate");
			DestroyDue();
			Array.Copy(Input.buttons, Input.lastButtons, 3);
			Input.lastKeys.Clear();
			Input.lastKeys.UnionWith(Input.keys);
		}

		static List<Component> Live()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) live.AddRange(go.components);
			return live;
		}

		static void Wake()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (Component c in Live())
					if (!c.awoken && c.gameObject.activeInHierarchy)
					{
						c.awoken = any = true;
						if (c is MonoBehaviour) Call(c, "Awake");
					}
				foreach (Component c in Live())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
					{
						b.started = any = true;
						object r = Call(b, "Start");
						if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
					}
				}
				if (!any) return;
			}
		}

		static void Broadcast(string method)
		{
			foreach (Component c in Live())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, method);
			}
		}

		internal static object Call(Component c, string method)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		static void MouseEvents()
		{
			Camera cam = Camera.main;
			HashSet<GameObject> now = new HashSet<GameObject>();
			if (cam != null)
			{
				Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
				foreach (Component c in Live())
				{
					Collider2D col = c as Collider2D;
					if (col == null || !col.enabled) continue;
					Bounds b = col.bounds;
					if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y) now.Add(col.gameObject);
				}
			}
			foreach (GameObject go in now)
			{
				if (!hovered.Contains(go)) Message(go, "OnMouseEnter");
				Message(go, "OnMouseOver");
			}
			foreach (GameObject go in hovered)
				if (!now.Contains(go) && go) Message(go, "OnMouseExit");
			if (Input.GetMouseButtonDown(0))
				foreach (GameObject go in now) Message(go, "OnMouseDown");
			hovered.Clear();
			hovered.UnionWith(now);
		}

		static void Message(GameObject go, string method)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).started) Call(c, method);
		}

		static void RunCoroutines()
		{
			for (bool progress = true; progress; )
			{
				progress = false;
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
					if (c.Ready)
					{
						c.Advance();
						progress = true;
					}
				}
				coroutines.RemoveAll(c => c.done);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj) doomed.Add(obj);
		}

		static void DestroyDue()
		{
			// Every doomed object is cast to GameObject and removed with its children. Unity's
			// Destroy also takes a single component or an asset.
			foreach (Object o in doomed.ToArray()) Remove((GameObject)o);
			doomed.Clear();
		}

		static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static GameObject Instantiate(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = Copy(source, null, map, made);
			copy.name = source.name + "(Clone)";
			foreach (Component c in made) CopyFields(c, (Component)map[c], map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				map[c] = copy.AddComponent(c.GetType());
				made.Add(c);
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map, made);
			return copy;
		}

		// Copies what Unity serializes: public fields of the scripts, and the engine components' own state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!engineType && !f.IsPublic)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) return mapped;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
