// A stand-in for the Unity engine, not its own code: objects, components and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int instanceId = ++nextId;
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => instanceId;

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextId;
			return copy;
		}

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Engine.Clone((GameObject)(Object)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return (T)(Object)clone;
		}

		public static Object FindObjectOfType(Type type) =>
			Engine.SceneObjects().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool joinScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (joinScene) Engine.roots.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (Engine.InScene(this)) Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Engine.Walk(this).SelectMany(go => go.components.OfType<T>()).ToArray();

		// A name, or a path "Parent/Child" from a root; active objects only.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != path[0] || path.Length > 1 && go.transform.parent != null) continue;
				Transform t = go.transform;
				foreach (string part in path.Skip(1))
					if ((t = t?.FindChild(part)) != null && !t.gameObject.activeSelf) t = null;
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(go => go.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		// What it does as its object joins the scene, and what a copy of it sets back.
		internal virtual void OnAwake() { }
		internal virtual void OnClone() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		internal override void OnClone() => started = false;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		public void Invoke(string methodName, float time) => StartCoroutine(Engine.Later(this, methodName, time));
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		// A child keeps its offset from its parent's position.
		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
				position = world;
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = _parent == null ? new Vector3(1, 1, 1) : _parent.lossyScale;
				return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
			}
		}

		public Vector3 up => Turned(90);
		public Vector3 right => Turned(0);

		Vector3 Turned(double degrees)
		{
			double a = (rotation.z + degrees) * Math.PI / 180;
			return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0);
		}

		// A direct child by name, active or not.
		public Transform FindChild(string name) => children.FirstOrDefault(child => child.name == name);

		internal void CopyLocal(Transform from)
		{
			localPosition = from.localPosition;
			localScale = from.localScale;
			rotation = from.rotation;
		}
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	public class ScriptableObject : Object { }
}
