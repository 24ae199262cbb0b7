// Stand-in for the Unity engine's built-in components and assets: they hold their values and do
// simple math. Textures and sprites are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public virtual Bounds bounds
		{
			// Returns a zero-size box at the object's position, unlike Unity, where bounds is the
			// world-space box around the rendered geometry.
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
		public int sortingOrder;

		public override Bounds bounds
		{
			get
			{
				Vector2 s = sprite == null ? Vector2.zero : sprite.size;
				// Sprite size times lossyScale with rotation ignored and z always zero, unlike
				// Unity, whose bounds enclose the rotated sprite.
				return new Bounds(transform.position, Vector3.Scale(new Vector3(s.x, s.y, 0), transform.lossyScale));
			}
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>Evaluates linearly between its keys and holds the end values outside them.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Blends in a straight line between neighbouring keys, where Unity follows each key's
		/// tangents, so values between keys differ.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class Animator : Behaviour
	{
		public string stateName;

		public void PlayInFixedTime(string stateName)
		{
			this.stateName = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] float m_Volume = 1f;

		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public void Play()
		{
			// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip
			// ends.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>An orthographic camera: world x/y map to its viewport rect on the screen.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main
		{
			get
			{
				// Matches by the name "Main Camera" and else falls back to the first enabled
				// camera, unlike Unity, which looks for the MainCamera tag and gives null without
				// one.
				Camera first = null;
				foreach (GameObject root in Engine.Roots)
				{
					foreach (Camera cam in Find(root))
					{
						if (cam.name == "Main Camera")
							return cam;
						if (first == null)
							first = cam;
					}
				}
				return first;
			}
		}

		static System.Collections.Generic.IEnumerable<Camera> Find(GameObject go)
		{
			if (!go.activeInHierarchy)
				yield break;
			Camera cam = go.GetComponent<Camera>();
			if (cam != null && cam.enabled)
				yield return cam;
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				foreach (Camera c in Find(child.gameObject))
					yield return c;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixelWidth = rect.width * Screen.width;
			float pixelHeight = rect.height * Screen.height;
			float halfHeight = orthographicSize;
			float halfWidth = pixelHeight == 0 ? 0 : orthographicSize * pixelWidth / pixelHeight;
			Vector3 local = position - transform.position;
			float x = rect.x * Screen.width + (halfWidth == 0 ? 0 : (local.x + halfWidth) / (2 * halfWidth) * pixelWidth);
			float y = rect.y * Screen.height + (halfHeight == 0 ? 0 : (local.y + halfHeight) / (2 * halfHeight) * pixelHeight);
			return new Vector3(x, y, local.z);
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	/// <summary>
	/// A body given torque tumbles for a second of game time, then sleeps on a random orientation
	/// whose axes line up with the world's.
	/// </summary>
	public class Rigidbody : Component
	{
		static readonly List<Rigidbody> s_Rolling = new List<Rigidbody>();
		float m_SettleAt;

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			m_SettleAt = Time.time + 1f;
			// The torque becomes a rotation at once and the mode is ignored, unlike Unity, which
			// applies it through the physics simulation.
			transform.rotation = Quaternion.AngleAxis(torque.magnitude * 7f, torque);
			if (!s_Rolling.Contains(this))
				s_Rolling.Add(this);
		}

		public bool IsSleeping()
		{
			return !s_Rolling.Contains(this);
		}

		/// <summary>A physics step: bodies whose time is up come to rest.</summary>
		internal static void Simulate()
		{
			foreach (Rigidbody body in s_Rolling.ToArray())
			{
				if (!body.m_Destroyed && Time.time < body.m_SettleAt)
					continue;
				s_Rolling.Remove(body);
				body.transform.rotation = Quaternion.Euler(90 * Random.Range(0, 4), 90 * Random.Range(0, 4), 90 * Random.Range(0, 4));
			}
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type type)
		{
			m_Type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	/// <summary>Marker: the uGUI namespace is imported but none of its members are used.</summary>
	internal static class Marker
	{
	}
}
