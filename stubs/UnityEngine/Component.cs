// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): the messages Unity sends
// by name (Awake, OnEnable, Start, Update, ...) are found by reflection, public or not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool onEnableCalled;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		/// <summary>
		/// Unity's SendMessage requires a receiver by default and logs an error when no component
		/// has the method. Here the stub's Call returns quietly when no method of that name is
		/// found.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal virtual bool IsEnabled { get { return true; } }

		internal void Activate()
		{
			if (!awoken) { awoken = true; Call("Awake"); }
			if (IsEnabled && !onEnableCalled && gameObject.activeInHierarchy && !destroyed)
			{
				onEnableCalled = true;
				Call("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (!onEnableCalled) return;
			onEnableCalled = false;
			Call("OnDisable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal void Call(string methodName, object value = null)
		{
			MethodInfo m = Find(GetType(), methodName);
			if (m == null) return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
				for (Type t = type; t != null && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				return methods[(type, name)] = found;
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Activate(); else Deactivate();
			}
		}

		internal override bool IsEnabled { get { return enabledFlag; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}
	}
}
