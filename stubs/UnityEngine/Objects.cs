// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a Prefab can be cloned here: any other object throws InvalidCastException, where
		/// Unity clones any Object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Build(((Prefab)original).build); }
		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	/// <summary>What Resources.Load gives: the host's build of a prefab.</summary>
	class Prefab : Object
	{
		public System.Func<GameObject> build;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool activeFlag = true;
		internal bool keep;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeFlag; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			activeFlag = value;
			Engine.Sync(SubtreeComponents());
		}

		internal List<Component> SubtreeComponents()
		{
			var list = new List<Component>(components);
			foreach (Transform child in transform.children)
				list.AddRange(child.gameObject.SubtreeComponents());
			return list;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Sync(new List<Component> { c });
			return c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null); }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool running, started;
		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; Engine.Sync(new List<Component> { this }); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Translation composes through parents; rotation and scale stay local.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// This reads and writes only the local rotation, unlike Unity, where rotation composes the
		/// parents' rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.Sync(gameObject.SubtreeComponents());
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 axis, float angle) { localRotation = Quaternion.Euler(localRotation.eulerAngles + axis * angle); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
