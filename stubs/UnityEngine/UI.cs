// Stand-in for the game engine's UI, its events and its event system (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems). Nothing is drawn: a button is tapped by the host
// through onClick; a UI raycast hits the active Images and Texts whose RectTransform rectangle
// (centred on its position, sizeDelta wide and high) holds the point, the later made on top.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void Invoke()
		{
			if (calls != null)
				calls();
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite overrideSprite;

		/// <summary>Placeholder sprites have no size of their own: the size stays.</summary>
		public void SetNativeSize()
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		void OnEnable()
		{
			current = this;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			for (int i = Engine.objects.Count - 1; i >= 0; i--)
			{
				GameObject gameObject = Engine.objects[i];
				RectTransform rect = gameObject.transform as RectTransform;
				Behaviour graphic = (Behaviour)gameObject.GetComponent<Image>() ?? gameObject.GetComponent<Text>();
				if (rect == null || graphic == null || !graphic.live)
					continue;
				Vector3 centre = rect.position;
				if (System.Math.Abs(eventData.position.x - centre.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(eventData.position.y - centre.y) <= rect.sizeDelta.y / 2)
					raycastResults.Add(new RaycastResult { gameObject = gameObject });
			}
		}
	}
}
