// A stand-in for the Unity engine: its objects, components and the MonoBehaviour lifecycle.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => base.Equals(other);

		public override int GetHashCode() => base.GetHashCode();

		// Puts a fresh copy of a GameObject into the running scene.
		public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Removes a GameObject with its children at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.doomed.Add((GameObject)obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();

		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => gameObject.GetComponentsInChildren<T>(includeInactive);

		// The copy that Instantiate gives a cloned object.
		internal virtual Component Copy() => (Component)MemberwiseClone();

		// Runs once a frame after the Updates: the engine's clocks.
		internal virtual void Tick(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		readonly List<(string method, float delay)> invokes = new();

		// Calls the named method once, when the delay has passed in frame time.
		public void Invoke(string methodName, float time) => invokes.Add((methodName, time));

		internal void Send(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		internal override void Tick(float deltaTime)
		{
			for (int i = 0; i < invokes.Count; i++)
			{
				invokes[i] = (invokes[i].method, invokes[i].delay - deltaTime);
				if (invokes[i].delay <= 0)
				{
					string method = invokes[i].method;
					invokes.RemoveAt(i--);
					Send(method);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();

		public Transform transform { get; }

		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		// Awake runs at once; Start before the component's first Update.
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				behaviour.Send("Awake");
				Engine.pending.Add(behaviour);
			}
			return component;
		}

		// Looks in the running scene only, never in a prefab.
		public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

		public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

		// Nothing is inactive in the stand-in, so includeInactive changes nothing.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component =>
			GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

		// Calls the named method on every MonoBehaviour of this object that has it.
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
				behaviour.Send(methodName);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components.Skip(1))
				copy.Add(component.Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal void Remove()
		{
			destroyed = true;
			components.ForEach(component => component.destroyed = true);
			Engine.scene.Remove(this);
			transform.children.ForEach(child => child.gameObject.Remove());
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new();
		Transform parentTransform;

		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}
}
