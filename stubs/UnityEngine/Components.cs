// Stand-in for the Unity engine: the device (Screen 1080 x 1920 portrait, touches fed by the host), the
// orthographic Camera, 2D physics lookups, renderers, audio (what is played is printed) and image assets.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// One finger at most: the touch EngineHost.SetTouch gave for this frame.
	public static class Input
	{
		internal static Touch? next;
		internal static Touch? current;

		public static int touchCount => current.HasValue ? 1 : 0;

		public static Touch GetTouch(int index) => index == 0 && current.HasValue ? current.Value : throw new ArgumentException("Index out of bounds.");
	}

	// Orthographic, looking along +z from its transform's position; orthographicSize is half the view's height.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect => (float)Screen.width / Screen.height;

		// The first live, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && !go.IsAsset)
					{
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((position.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - c.z);
		}
	}

	public static class RectTransformUtility
	{
		// The canvas is a screen overlay: one canvas unit a pixel.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Transform.InverseTransform(rect, screenPoint);
			return true;
		}
	}

	public static class Physics2D
	{
		// The first active, enabled box collider under the point.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.destroyed && go.activeInHierarchy && !go.IsAsset)
				{
					foreach (Component c in go.components)
					{
						if (c is BoxCollider2D box && box.enabled && box.Contains(point))
						{
							return box;
						}
					}
				}
			}
			return null;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal bool Contains(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position;
			return Math.Abs(point.x - center.x - offset.x * scale.x) <= Math.Abs(size.x * scale.x) / 2
				&& Math.Abs(point.y - center.y - offset.y * scale.y) <= Math.Abs(size.y * scale.y) / 2;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public sealed class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	// Nothing is animated.
	public sealed class Animator : Behaviour
	{
		public void Play(string stateName, int layer, float normalizedTime)
		{
		}
	}

	// What a person would hear is printed: "[bgm] name" for a looping source, "[sound] name" otherwise.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		public void Play()
		{
			if (clip != null && !mute)
			{
				EngineHost.Print(loop ? "bgm" : "sound", clip.name);
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && !mute)
			{
				EngineHost.Print("sound", clip.name);
			}
		}

		public void Stop()
		{
		}

		public void Pause()
		{
		}

		public void UnPause()
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; }
		public int height { get; }
	}

	public sealed class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { name = texture.name };
	}
}
