// Stand-in for Unity's engine (UnityEngine, .UI, .EventSystems, .Advertisements, .Analytics):
// renderers, sound, UI, events, ads and analytics, with only the members that the project calls.
// Nothing is drawn or heard: sounds, ads and events print a line. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) => mainTexture = source.mainTexture;
		public Texture mainTexture { get; set; }
	}

	public struct Bounds
	{
		public Vector3 min, max;
	}

	/// <summary>A unit quad at the object's position, sized by its scale.</summary>
	public class Renderer : Component
	{
		public Material material { get; set; }

		public Bounds bounds
		{
			get
			{
				Vector3 half = transform.localScale * 0.5f;
				return new Bounds { min = transform.position - half, max = transform.position + half };
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; }
		public bool flipX { get; set; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float pitch { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public void Play() => Console.WriteLine("sound: " + clip?.name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}

	public class Image : Component
	{
		public Sprite sprite { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
	}

	/// <summary>No UI ray-casting here: the host clicks buttons itself, so no pointer is over one.</summary>
	public class EventSystem : Component
	{
		public static EventSystem current => FindObjectOfType<EventSystem>();
		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() => true;
		public static void Show() => Console.WriteLine("ad: shown");
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null) =>
			Console.WriteLine("analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value))));
	}
}
