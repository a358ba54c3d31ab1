// Stand-in for the Unity engine (GameObject): components, tag, activation that runs Awake,
// OnEnable and OnDisable, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		// Every live object of the scene, in creation order; the frame runner walks it.
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this, name = name });
			scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value || destroyed) return;
			var before = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			activeSelfFlag = value;
			if (value) RunActivation();
			else foreach (GameObject g in before) g.Deactivate();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}

		// Awake (once) and OnEnable for each component of every object of this hierarchy that is
		// active in it and not yet enabled.
		internal void RunActivation()
		{
			foreach (GameObject g in Hierarchy().ToList())
				foreach (Component c in g.components.ToList())
				{
					if (!g.activeInHierarchy || g.destroyed) break;
					c.Activate();
				}
		}

		void Deactivate()
		{
			foreach (Component c in components.ToList())
				c.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			if (activeInHierarchy) c.Activate();
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			// As a saved scene has them, a serialized array is empty rather than missing.
			foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			c.Deactivate();
			c.Call("OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method, public or not, on each component of this object that has it.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToList())
				c.Call(methodName, value);
		}

		internal void DestroyHierarchy()
		{
			if (destroyed) return;
			foreach (GameObject g in Hierarchy().Reverse().ToList())
			{
				foreach (Component c in g.components.ToList()) { c.Deactivate(); c.Call("OnDestroy"); c.destroyed = true; }
				g.destroyed = true;
				scene.Remove(g);
			}
			Transform parent = transform.parent;
			if (parent != null) parent.children.Remove(transform);
		}
	}
}
