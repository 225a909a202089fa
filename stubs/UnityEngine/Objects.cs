// Stand-in for the Unity engine, written from what this project calls: objects, components and
// the messages that the engine sends to scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// An active copy of original at position, named "name(Clone)". The effects copied here hold
		/// no components, so only the name and tag are copied.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The first active object of that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(found => found.name == name && found.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if(!wasActive && activeInHierarchy) Enable();
			if(wasActive && !activeInHierarchy && GetComponent<AudioSource>() is AudioSource audio) audio.isPlaying = false;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components)
			{
				if(component is T found) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour behaviour && activeInHierarchy) behaviour.Enable();
			return component;
		}

		internal IEnumerable<Component> Components()
		{
			return components.ToArray();
		}

		/// <summary>
		/// This object has just become active in hierarchy: its scripts and then its active children
		/// are enabled.
		/// </summary>
		private void Enable()
		{
			foreach(Component component in Components())
			{
				if(component is MonoBehaviour behaviour) behaviour.Enable();
			}
			foreach(GameObject child in Engine.objects.ToArray())
			{
				if(child.transform.parent == transform && child.activeSelf) child.Enable();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}
	}

	/// <summary>
	/// Position in the world. A child keeps its offset from its parent, so it moves with it.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parent;
		private Vector3 localPosition;

		public Vector3 position
		{
			get
			{
				if(parent == null) return localPosition;
				Vector3 origin = parent.position;
				return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
			}
			set
			{
				Vector3 origin = parent == null ? new Vector3() : parent.position;
				localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
			}
		}

		/// <summary>
		/// The object keeps its place in the world under its new parent.
		/// </summary>
		public void SetParent(Transform parent)
		{
			Vector3 world = position;
			this.parent = parent;
			position = world;
		}
	}

	public class MonoBehaviour : Component
	{
		private bool isAwake;
		internal bool isStarted;

		/// <summary>
		/// Calls methodName on this script after time seconds, even if its object is inactive then.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, Time.time + time);
		}

		internal void Enable()
		{
			if(!isAwake)
			{
				isAwake = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		/// <summary>
		/// Calls the script's method of that name, whatever its access, if it has one.
		/// </summary>
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
