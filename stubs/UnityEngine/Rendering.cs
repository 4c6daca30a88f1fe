// Stand-in for Unity's rendering side: textures, renderers and materials hold their state, the
// orthographic camera projects, and GUI and Gizmos record what the last pass drew so the host can
// read it. Nothing is drawn on a screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				pixels = pixels ?? new Color[width * height];
				pixels[y * width + x] = color;
			}
		}

		public void Apply() { }
	}

	public class Material
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }

		internal Material Copy()
		{
			Material m = (Material)MemberwiseClone();
			m.floats = new Dictionary<string, float>(floats);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public Material material = new Material();

		/// <summary>A unit box around the object's origin, turned, scaled and placed as the object is.</summary>
		public Bounds bounds { get { return Collider.WorldBox(transform, Vector3.zero, Vector3.one); } }

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Renderer r = (Renderer)clone;
			r.enabled = enabled;
			r.castShadows = castShadows;
			r.material = material.Copy();
		}
	}

	public enum TransparencySortMode { Default, Perspective, Orthographic }

	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		public TransparencySortMode transparencySortMode;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject g = Host.Live().FirstOrDefault(o => o.tag == "MainCamera" && o.camera != null && o.camera.enabled);
				return g == null ? null : g.camera;
			}
		}

		float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2 * orthographicSize * aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float vx = (screen.x / Screen.width - rect.x) / rect.width, vy = (screen.y / Screen.height - rect.y) / rect.height;
			Vector3 local = new Vector3((vx - 0.5f) * 2 * orthographicSize * aspect, (vy - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Camera c = (Camera)clone;
			c.rect = rect;
			c.orthographicSize = orthographicSize;
			c.transparencySortMode = transparencySortMode;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	/// <summary>Text placed at its transform's position taken as a viewport point.</summary>
	public class GUIText : Behaviour
	{
		public string text = string.Empty;

		/// <summary>The screen box from the viewport anchor: 10 pixels a character wide, 20 high.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, Math.Max(1, text.Length) * 10, 20);
		}

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			((GUIText)clone).text = text;
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Event
	{
		public static readonly Event current = new Event();

		/// <summary>The pointer in GUI coordinates: y counts from the top of the screen.</summary>
		public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
	}

	/// <summary>What one OnGUI call drew: a texture or a label, its rect and the GUI.color it had.</summary>
	public class GUIDrawn
	{
		public Rect rect;
		public Texture texture;
		public string text;
		public Color color;
	}

	public static class GUI
	{
		/// <summary>Everything the last OnGUI pass drew, in order.</summary>
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			drawn.Add(new GUIDrawn { rect = position, texture = image, color = color });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new GUIDrawn { rect = position, text = text, color = color });
		}
	}

	/// <summary>What one OnDrawGizmos call drew: a line from a to b, or a wire sphere at a with a radius.</summary>
	public class GizmoDrawn
	{
		public Vector3 a, b;
		public float radius;
		public Color color;
	}

	public static class Gizmos
	{
		/// <summary>Everything the last gizmo pass drew (run each frame while Application.isEditor).</summary>
		public static readonly List<GizmoDrawn> drawn = new List<GizmoDrawn>();
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add(new GizmoDrawn { a = from, b = to, color = color }); }
		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add(new GizmoDrawn { a = center, radius = radius, color = color }); }
	}
}
