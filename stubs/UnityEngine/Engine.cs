// A plain stand-in for the game engine: the scene, the frame loop (Engine.Step), time, mouse
// input, the screen and an orthographic camera.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static List<(Collider2D, Collider2D)> _pairs = new List<(Collider2D, Collider2D)>();

		// Exceptions thrown by game scripts during Step: each is logged through Debug.Sink, kept
		// here, and the frame goes on, as in the engine.
		public static readonly List<Exception> Errors = new List<Exception>();

		// An empty scene at time 0; the Random state is left alone.
		public static void Reset()
		{
			foreach( GameObject go in roots ) go.inScene = false;
			roots.Clear();
			_pairs.Clear();
			Errors.Clear();
			Time.frameCount = 0;
			Input.Reset();
		}

		// Every object of the scene, roots in order, each followed by its children depth-first.
		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach( GameObject root in roots ) Collect(root.transform, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach( Transform c in t ) Collect(c, all);
		}

		// One frame: Awake (if missed), Start, FixedUpdate, triggers, Update, LateUpdate.
		public static void Step()
		{
			foreach( GameObject root in roots.ToArray() ) WakeTree(root);
			foreach( MonoBehaviour b in Behaviours() )
			{
				if( b.started || !Running(b) ) continue;
				b.started = true;
				Call(b, "Start", null);
			}
			Phase("FixedUpdate");
			Triggers();
			Phase("Update");
			Phase("LateUpdate");
			Time.frameCount++;
			Input.EndFrame();
		}

		internal static void AddRoot(GameObject go)
		{
			if( !roots.Contains(go) ) roots.Add(go);
			go.inScene = true;
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
			go.inScene = false;
		}

		internal static void Awake(Component c)
		{
			if( c.awoken ) return;
			c.awoken = true;
			Call(c, "Awake", null);
		}

		// Awake for every component that has not had it, in the active part of go's hierarchy.
		internal static void WakeTree(GameObject go)
		{
			if( !go.activeInHierarchy ) return;
			foreach( Component c in go.components.ToArray() ) Awake(c);
			foreach( Transform child in go.transform ) WakeTree(child.gameObject);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach( GameObject go in AllObjects() )
			{
				if( go.activeInHierarchy ) all.AddRange(go.GetComponents<MonoBehaviour>());
			}
			return all;
		}

		static bool Running(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Phase(string method)
		{
			foreach( MonoBehaviour b in Behaviours() )
			{
				if( b.started && Running(b) ) Call(b, method, null);
			}
		}

		// The most derived instance method of that name, of any access, taking no argument or one
		// Collider2D; null when there is none. Cached per type.
		static MethodInfo Method(Type type, string name)
		{
			if( _methods.TryGetValue((type, name), out MethodInfo m) ) return m;
			Type[] args = name.StartsWith("OnTrigger") ? new Type[] { typeof(Collider2D) } : Type.EmptyTypes;
			const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for( Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType )
			{
				m = t.GetMethod(name, ALL, null, args, null);
			}
			_methods[(type, name)] = m;
			return m;
		}

		static void Call(Component c, string method, Collider2D arg)
		{
			MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), method) : null;
			if( m == null ) return;
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new object[] { arg }, null);
			}
			catch( Exception e )
			{
				Errors.Add(e);
				string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
				Debug.Sink?.Invoke("Exception in " + c.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message + " " + at);
			}
		}

		// The object that gets a collider's trigger messages: its own, if a component there has
		// one of them, else the nearest ancestor that has (it stands in for the body owner).
		static GameObject Receiver(GameObject go, string method)
		{
			for( ; go != null; go = go.transform.parent?.gameObject )
			{
				foreach( Component c in go.components )
				{
					if( c is MonoBehaviour && (method != null ? Method(c.GetType(), method) != null
						: Method(c.GetType(), "OnTriggerEnter2D") != null || Method(c.GetType(), "OnTriggerStay2D") != null || Method(c.GetType(), "OnTriggerExit2D") != null) )
					{
						return go;
					}
				}
			}
			return null;
		}

		static void Send(Collider2D own, string method, Collider2D other)
		{
			if( !own.gameObject.activeInHierarchy ) return;
			GameObject go = Receiver(own.gameObject, method);
			if( go == null ) return;
			foreach( Component c in go.components.ToArray() )
			{
				if( go.activeInHierarchy ) Call(c, method, other);
			}
		}

		// Every two live colliders on different objects that overlap, unless both send their
		// messages to the same object (one body): Enter on the first frame, then Stay, and Exit
		// once they part or one of them is gone. Each side gets the other collider.
		static void Triggers()
		{
			List<Collider2D> cols = new List<Collider2D>();
			List<GameObject> bodies = new List<GameObject>();
			foreach( GameObject go in AllObjects() )
			{
				foreach( Collider2D c in go.GetComponents<Collider2D>() )
				{
					if( !c.Live ) continue;
					cols.Add(c);
					bodies.Add(Receiver(go, null));
				}
			}
			HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(_pairs);
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for( int i = 0; i < cols.Count; i++ )
			{
				for( int j = i + 1; j < cols.Count; j++ )
				{
					Collider2D a = cols[i], b = cols[j];
					if( a.gameObject == b.gameObject || bodies[i] == bodies[j] || !Collider2D.Overlaps(a, b) ) continue;
					now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			}
			HashSet<(Collider2D, Collider2D)> still = new HashSet<(Collider2D, Collider2D)>(now);
			List<(Collider2D, Collider2D)> old = _pairs;
			_pairs = now;
			foreach( (Collider2D a, Collider2D b) in now )
			{
				string m = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Send(a, m, b);
				Send(b, m, a);
			}
			foreach( (Collider2D a, Collider2D b) in old )
			{
				if( still.Contains((a, b)) ) continue;
				Send(a, "OnTriggerExit2D", b);
				Send(b, "OnTriggerExit2D", a);
			}
		}
	}

	public static class Time
	{
		// Each Step is one fixed frame.
		public static float deltaTime { get; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	// Mouse button 0 only, fed once a frame by the host through Feed.
	public static class Input
	{
		static bool _held, _down, _up;

		public static Vector3 mousePosition { get; private set; }

		// The pointer at a screen position, pressed or not; presses and releases since the last
		// frame count as this frame's edges.
		public static void Feed(Vector3 position, bool pressed)
		{
			mousePosition = position;
			_down |= pressed && !_held;
			_up |= !pressed && _held;
			_held = pressed;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetMouseButton(int button) { return button == 0 && _held; }

		internal static void EndFrame()
		{
			_down = _up = false;
		}

		internal static void Reset()
		{
			_held = _down = _up = false;
			mousePosition = Vector3.zero;
		}
	}

	// Orthographic, looking down +z, no rotation: the screen height spans 10 world units around
	// the camera's position.
	public class Camera : Behaviour
	{
		static Camera _main;

		// One camera at (0, 0, -10), kept out of the scene.
		public static Camera main
		{
			get
			{
				if( _main == null )
				{
					_main = new GameObject("Main Camera", false).AddComponent<Camera>();
					_main.transform.position = new Vector3(0f, 0f, -10f);
				}
				return _main;
			}
		}

		float Unit
		{
			get { return 10f / Screen.height; }
		}

		// z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (screen.x - Screen.width * 0.5f) * Unit, c.y + (screen.y - Screen.height * 0.5f) * Unit, c.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 c = transform.position;
			return new Vector3((world.x - c.x) / Unit + Screen.width * 0.5f, (world.y - c.y) / Unit + Screen.height * 0.5f, world.z - c.z);
		}
	}
}
