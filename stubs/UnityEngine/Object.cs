// A plain stand-in for the game engine: scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Written from what the game scripts call; no rotation, only 2D-style
// position and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int _last_id;
		internal int id = ++_last_id;
		string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.id = ++_last_id;
			return copy;
		}

		// A GameObject is copied with its whole hierarchy into a new root of the scene, at the
		// original's world position; the copy's components then wake.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(map);
			foreach( Object o in new List<Object>(map.Values) )
			{
				if( o is Component k && !(k is Transform) )
				{
					Remap(k, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			Engine.AddRoot(copy);
			Engine.WakeTree(copy);
			return copy;
		}

		// Points the copy's references into the original hierarchy at the copied objects, and gives
		// the copy its own arrays and lists (MemberwiseClone would share them with the original).
		static void Remap(Component k, Dictionary<Object, Object> map)
		{
			const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for( Type t = k.GetType(); t != typeof(Component); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields(ALL) )
				{
					object v = f.GetValue(k);
					if( v is Object o )
					{
						if( map.TryGetValue(o, out Object n) ) f.SetValue(k, n);
					}
					else if( v is Array a )
					{
						Array copy = (Array)a.Clone();
						for( int i = 0; i < copy.Length && a.Rank == 1; i++ )
						{
							if( copy.GetValue(i) is Object e && map.TryGetValue(e, out Object n) ) copy.SetValue(n, i);
						}
						f.SetValue(k, copy);
					}
					else if( v is IList list && v.GetType().GetConstructor(Type.EmptyTypes) != null )
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach( object e in list )
						{
							copy.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
						}
						f.SetValue(k, copy);
					}
				}
			}
		}

		// A GameObject leaves its parent (or the scene) and goes inactive.
		public static void Destroy(Object obj)
		{
			((GameObject)obj).DestroyNow();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;		// only meaningful on a root: it is in Engine's root list
		bool _active = true;
		bool _destroyed;

		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool in_scene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if( in_scene ) Engine.AddRoot(this);
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for( Transform t = transform; ; t = t.parent )
				{
					if( !t.gameObject._active ) return false;
					if( t.parent == null ) return t.gameObject.inScene;
				}
			}
		}

		internal bool InScene
		{
			get { return transform.root.gameObject.inScene; }
		}

		public void SetActive(bool value)
		{
			if( _active == value || _destroyed ) return;
			_active = value;
			if( value ) Engine.WakeTree(this);
		}

		// A registered prefab: out of the scene (so it never runs) but active, so copies are.
		internal void MakeTemplate()
		{
			transform.Detach();
			_active = true;
		}

		internal void DestroyNow()
		{
			if( _destroyed ) return;
			_active = false;
			_destroyed = true;
			transform.Detach();
		}

		// "A/B/C": a root named A, then children by relative path; failing that (and for a plain
		// name) any active object whose name and parents' names end with the path. A leading '/'
		// allows roots only. Only active objects are found.
		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach( GameObject root in Engine.roots.ToArray() )
			{
				if( root.name != parts[0] ) continue;
				Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if( t != null && t.gameObject.activeInHierarchy ) return t.gameObject;
			}
			if( path.StartsWith("/") ) return null;
			foreach( GameObject go in Engine.AllObjects() )
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				while( i >= 0 && t != null && t.gameObject.name == parts[i] )
				{
					t = t.parent;
					i--;
				}
				if( i < 0 && go.activeInHierarchy ) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if( activeInHierarchy ) Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach( Component c in components )
			{
				if( c is T t ) return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach( Component c in components )
			{
				if( c is T t ) found.Add(t);
			}
			return found.ToArray();
		}

		// This object first, then its children depth-first; inactive objects are skipped.
		public T GetComponentInChildren<T>()
		{
			if( activeInHierarchy )
			{
				T t = GetComponent<T>();
				if( t != null ) return t;
			}
			foreach( Transform child in transform )
			{
				T t = child.gameObject.GetComponentInChildren<T>();
				if( t != null ) return t;
			}
			return default(T);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, false);
			copy.layer = layer;
			copy._active = _active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach( Component c in components )
			{
				if( c is Transform ) continue;
				Component k = (Component)c.CloneShallow();
				k.gameObject = copy;
				k.awoken = k.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach( Transform child in transform )
			{
				child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	// Awake, Start, FixedUpdate, Update, LateUpdate and OnTrigger*2D are found by name (see Engine).
	public class MonoBehaviour : Behaviour
	{
	}

	// World position = parent's world position + parent's lossyScale * localPosition; there is no
	// rotation.
	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> _children = new List<Transform>();
		Transform _parent;

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public Vector3 TransformPoint(Vector3 local)
		{
			return position + Vector3.Scale(lossyScale, local);
		}

		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 s = lossyScale;
			Vector3 d = world - position;
			return new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
		}

		// Keeps the world position if asked; localScale is kept as it is either way.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if( p == _parent ) return;
			for( Transform t = p; t != null; t = t._parent )
			{
				if( t == this ) throw new InvalidOperationException("SetParent: " + name + " cannot go under its own child");
			}
			Vector3 world = position;
			bool in_scene = gameObject.InScene;
			if( _parent != null ) _parent._children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			_parent = p;
			if( p != null ) p._children.Add(this);
			else if( in_scene ) Engine.AddRoot(gameObject);
			if( worldPositionStays ) position = world;
			Engine.WakeTree(gameObject);
		}

		// Out of its parent or the scene, as a root that nothing lists, at the same world position.
		internal void Detach()
		{
			Vector3 world = position;
			if( _parent != null ) _parent._children.Remove(this);
			_parent = null;
			Engine.RemoveRoot(gameObject);
			localPosition = world;
		}

		// Path "a/b/c" relative to this transform; inactive children are found too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach( string part in path.Split('/') )
			{
				Transform next = null;
				foreach( Transform child in t._children )
				{
					if( child.gameObject.name == part )
					{
						next = child;
						break;
					}
				}
				if( next == null ) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		// Over a copy, so children may be moved while looping.
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}
}
