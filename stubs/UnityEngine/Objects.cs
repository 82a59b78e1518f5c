// Stand-in for the game engine's object model (UnityEngine): objects, components, behaviours and
// transforms. Not the engine: a plain model that the game's scripts run on, with messages sent by
// Engine.cs. A transform's world position is its parents' positions plus its own; rotation is
// kept as Euler angles in degrees.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
				Engine.Destroy(gameObject);
		}

		/// <summary>
		/// Keeps the object's whole hierarchy when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			while (gameObject.transform.parent != null)
				gameObject = gameObject.transform.parent.gameObject;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal bool self = true;
		internal bool kept;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;

		/// <summary>
		/// Creates the object in the loaded scene. Of the component types only RectTransform is
		/// taken: it becomes the object's transform, as for a UI object.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The first active object of that name in any loaded scene, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.objects)
				if (gameObject.name == name && gameObject.activeInHierarchy)
					return gameObject;
			return null;
		}

		public bool activeSelf
		{
			get { return self; }
		}

		public bool activeInHierarchy
		{
			get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (self == value)
				return;
			self = value;
			Engine.Sync(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T)
					return (T)(object)component;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
			{
				Engine.behaviours.Add(behaviour);
				Engine.Sync(behaviour);
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object's component first, then those of its active children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform)
				if (child.gameObject.activeInHierarchy && (found = child.GetComponentInChildren<T>()) != null)
					return found;
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken;
		internal bool live;

		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				Engine.Sync(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; the engine resumes it later.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Timer { owner = this, routine = routine });
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.now + time, rate = repeatRate, frame = Engine.frameCount + 1 });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(timer => timer.owner == this && timer.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
				Engine.Sync(gameObject);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// The direct child of that name, active or not.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = angles + eulers;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		/// <summary>
		/// Moves along the object's own axes: the offset is turned by roll, pitch, then yaw.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180, z = angles.z * Math.PI / 180;
			double rx = translation.x * Math.Cos(z) - translation.y * Math.Sin(z);
			double ry = translation.x * Math.Sin(z) + translation.y * Math.Cos(z);
			double py = ry * Math.Cos(x) - translation.z * Math.Sin(x);
			double pz = ry * Math.Sin(x) + translation.z * Math.Cos(x);
			localPosition = localPosition + new Vector3((float)(rx * Math.Cos(y) + pz * Math.Sin(y)), (float)py, (float)(pz * Math.Cos(y) - rx * Math.Sin(y)));
		}

		public void LookAt(Transform target)
		{
			Vector3 to = target.position - position;
			double flat = Math.Sqrt(to.x * to.x + to.z * to.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(to.y, flat) * 180 / Math.PI), (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI), 0);
		}

		static float Degrees(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : Math.Abs(angle);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
