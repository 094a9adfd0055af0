// Stand-in for the Unity engine (not Unity's code): objects, components and the transform
// hierarchy, with Unity's null for what was destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { Check(); return id; }

		internal void Check()
		{
			if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.");
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static void Destroy(Object o) { Player.Destroy(o); }
		public static void DestroyObject(Object o) { Player.Destroy(o); }

		public static Object Instantiate(Object original) { return Player.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Player.Instantiate(original, position, rotation);
		}

		/// <summary>
		/// Uses the short type name, giving "Cube (GameObject)", where Unity gives the full one,
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return objectName + " (" + GetType().Name + ")"; }
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform transformComponent;
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool isPrefab;
		[NonSerialized] internal string tagName = "Untagged";

		public GameObject(string name)
		{
			objectName = name;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			Player.Register(this);
		}

		public Transform transform { get { Check(); return transformComponent; } }
		public GameObject gameObject { get { Check(); return this; } }
		/// <summary>
		/// Any string is taken as a tag here, so neither this setter nor CompareTag nor the tag
		/// searches reject an unknown tag, while Unity throws for a tag that is not defined in its
		/// tag manager.
		/// </summary>
		public string tag { get { Check(); return tagName; } set { Check(); tagName = value; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
					if (!t.owner.activeSelf) return false;
				return true;
			}
		}

		/// <summary>
		/// Deactivating only clears the flag, and activating only runs Awake on components not yet
		/// awoken; no OnEnable or OnDisable is ever sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			Check();
			activeSelf = value;
			if (value) Player.AwakeHierarchy(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : class
		{
			Check();
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			Check();
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T) found.Add(c as T);
			return found.ToArray();
		}

		// Matches the component's type or any of its base types by name.
		public Component GetComponent(string type)
		{
			Check();
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string type) { return AddComponent(Player.FindType(type)); }

		internal Component AddComponent(Type type)
		{
			Check();
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}

		public void SendMessage(string method) { SendMessage(method, null); }

		public void SendMessage(string method, object value)
		{
			Check();
			if (!activeInHierarchy) return;
			if (!Player.Deliver(this, method, value)) Debug.Log("SendMessage " + method + " has no receiver on " + objectName);
		}

		public bool CompareTag(string t) { return tag == t; }

		/// <summary>
		/// Compares the whole name only. A path such as "Parent/Child", which Unity's Find follows
		/// down the hierarchy, matches nothing here unless an object bears that exact name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Player.Live()) if (g.objectName == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Player.Live()) if (g.tagName == tag && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Player.Live()) if (g.tagName == tag && g.activeInHierarchy) found.Add(g);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { Check(); return owner; } }
		public Transform transform { get { Check(); return owner.transformComponent; } }
		public override string name { get { Check(); return owner.objectName; } set { Check(); owner.objectName = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string method) { gameObject.SendMessage(method, null); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void InvokeRepeating(string method, float time, float repeatRate) { Player.InvokeRepeating(this, method, time, repeatRate); }

		/// <summary>
		/// Returns the enumerator, not a Coroutine as in Unity, so yielding it from another
		/// coroutine waits one frame rather than until this one finishes.
		/// </summary>
		public object StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); return routine; }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPositionValue;
		[NonSerialized] internal Quaternion localRotationValue = Quaternion.identity;
		[NonSerialized] internal Vector3 localScaleValue = Vector3.one;

		public Vector3 localPosition { get { Check(); return localPositionValue; } set { Check(); localPositionValue = value; } }
		public Quaternion localRotation { get { Check(); return localRotationValue; } set { Check(); localRotationValue = value; } }
		public Vector3 localScale { get { Check(); return localScaleValue; } set { Check(); localScaleValue = value; } }

		public Vector3 lossyScale
		{
			get { Check(); return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
		}

		public Vector3 position
		{
			get
			{
				Check();
				if (parentTransform == null) return localPositionValue;
				return parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPositionValue) + parentTransform.position;
			}
			set
			{
				Check();
				if (parentTransform == null) { localPositionValue = value; return; }
				Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPositionValue = Divide(local, parentTransform.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { Check(); return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { Check(); localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { Check(); return parentTransform; }
			set
			{
				Check();
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				localScaleValue = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
