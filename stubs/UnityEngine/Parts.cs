// Stand-in for the game engine's value types, audio, animation and physics parts (UnityEngine).
// Not the engine: a sound is printed when it would be heard; the animator is a store of
// parameters (its animation curves are not rebuilt); physics is not simulated, contacts come
// from the host through Engine.Collide and Engine.Trigger.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			// Prints at most two decimals and drops trailing zeros, unlike Unity, which prints a
			// fixed number of decimals.
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			// Same format as Vector2: up to two decimals with trailing zeros dropped, where Unity
			// prints fixed decimals.
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Heard only from an enabled, active source while the listener plays.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			// Only prints the clip's name through Engine.Say, where Unity would play the clip's
			// audio.
			if (live && !AudioListener.pause && AudioListener.volume > 0)
				Engine.Say("sound: " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) ? (float)value : 0;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = "triggered";
		}

		public override string ToString()
		{
			return string.Join(", ", parameters.Select(pair => pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class Animation : Behaviour
	{
		string playing;

		public void CrossFade(string animation)
		{
			playing = animation;
		}

		public override string ToString()
		{
			return playing;
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly Vector3 relativeVelocity;

		internal Collision(GameObject other, float speed)
		{
			gameObject = other;
			// The whole contact speed is put on the z axis here, while Unity's physics gives the
			// real velocity difference of the two bodies.
			relativeVelocity = new Vector3(0, 0, speed);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public bool isKinematic;
	}
}
