// Stand-ins for the outside assets the scripts use: the on-screen joystick's input manager
// (UnityStandardAssets.CrossPlatformInput), the path walker (SWS), the vehicle-physics types (EVP)
// and the JSON node base (SimpleJSON). Only the members the scripts call, written from them.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>The joystick's virtual axis; 0 when unset.</summary>
		public static float GetAxis(string name)
		{
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}

		/// <summary>Where the host moves the joystick.</summary>
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}
	}
}

namespace SWS
{
	/// <summary>
	/// Walks its object forward at speed (units a second) until paused or stopped; a pause of
	/// more than 0 seconds ends by itself.
	/// </summary>
	public class splineMove : MonoBehaviour
	{
		public float speed = 5;
		bool walking = true;
		bool stopped;
		float resumeAt;

		void Update()
		{
			if (!walking && !stopped && Time.time >= resumeAt)
				walking = true;
			if (walking)
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}

		public void Pause(float seconds)
		{
			walking = false;
			resumeAt = seconds > 0 ? Time.time + seconds : float.MaxValue;
		}

		public void Resume()
		{
			walking = !stopped;
		}

		public void Stop()
		{
			walking = false;
			stopped = true;
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}
	}
}

namespace EVP
{
	/// <summary>While pause is true the object's Rigidbody is held still, kinematic.</summary>
	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;

		void Update()
		{
			GetComponent<Rigidbody>().isKinematic = pause;
		}
	}

	public class TireMarksRenderer
	{
	}

	public class TireParticleEmitter
	{
	}
}

namespace SimpleJSON
{
	public enum JSONBinaryTag
	{
		Array = 1
	}

	/// <summary>The node base: a node that holds nothing.</summary>
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex]
		{
			get { return null; }
			set { }
		}

		public virtual JSONNode this[string aKey]
		{
			get { return null; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}
	}

	/// <summary>What a missing index or key reads as: an empty node that knows its container.</summary>
	public class JSONLazyCreator : JSONNode
	{
		readonly JSONNode m_Node;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}

		public override string ToString()
		{
			return "";
		}
	}
}
