// Stand-in for Unity 4's rendering, GUI, camera, sound and animation components. They keep what
// they are given and draw or play nothing; GUI elements lay themselves out on the screen as Unity
// does, so that hit tests work; animations advance their states' time frame by frame.
using System.Collections.Generic;

// The social namespaces, which the shop only names in its usings.
namespace UnityEngine.SocialPlatforms { internal static class Social { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class GameCenter { } }

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { name = "blank"; }
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(string name) : base(name) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Makes a new shader for any name, unlike Unity, which returns null when no shader of that
		/// name exists.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		internal Material Copy()
		{
			Material m = (Material)ShallowCopy();
			m.colors = new Dictionary<string, Color>(colors);
			m.offsets = new Dictionary<string, Vector2>(offsets);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material;
		bool m_Assigned;
		/// Each renderer's own material, as Unity makes one on first use (a copy of one assigned to it).
		public Material material
		{
			get { if (m_Material == null) m_Material = new Material(); else if (m_Assigned) m_Material = m_Material.Copy(); m_Assigned = false; return m_Material; }
			set { m_Material = value; m_Assigned = true; }
		}
		internal override void OnCloned() { if (m_Material != null) m_Material = m_Material.Copy(); }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
	}

	public class GUIElement : Behaviour
	{
		/// Unity's layout: centre at the viewport position times the screen, size the scale times the screen, plus the pixel inset.
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			Rect inset = Inset();
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w * 0.5f + inset.x, p.y * Screen.height - h * 0.5f + inset.y, w + inset.width, h + inset.height);
		}
		internal virtual Rect Inset() { return new Rect(0, 0, 0, 0); }
		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal override Rect Inset() { return pixelInset; }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// The camera's orthographic view mapped onto the screen.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			local = Vector3.Scale(local, transform.lossyScale);
			float aspect = Screen.width * 1f / Screen.height;
			return new Vector3((local.x / (orthographicSize * aspect * 2) + 0.5f) * Screen.width, (local.y / (orthographicSize * 2) + 0.5f) * Screen.height, local.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool isPlaying { get; private set; }
		/// How many times Play was called.
		public int playCount;
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
		/// clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; playCount++; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		internal Animation owner;
		string m_Name;
		public float time;
		public float speed = 1;
		public float length;
		public bool enabled;
		public WrapMode wrapMode;
		public string name
		{
			get { return m_Name; }
			set { if (owner != null) { if (m_Name != null) owner.states.Remove(m_Name); owner.states[value] = this; } m_Name = value; }
		}
		internal AnimationState Copy(Animation to) { AnimationState s = (AnimationState)MemberwiseClone(); s.owner = to; return s; }
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		/// How many times each clip was sampled.
		public int sampleCount;

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) copy[kv.Key] = kv.Value.Copy(this);
			states = copy;
		}

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.owner = this;
			s.name = newName;
			s.length = clip.length;
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states.Values) if (o != s) o.enabled = false;
			if (!s.enabled || s.time >= s.length) s.time = s.speed < 0 ? s.length : 0;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once by calling Play, unlike Unity, which blends from the current animation
		/// to the new one over a fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Sample() { sampleCount++; }

		internal static void StepAll(float dt)
		{
			foreach (Animation a in Engine.FindAll<Animation>())
			{
				if (!a.enabled) continue;
				foreach (AnimationState s in new List<AnimationState>(a.states.Values))
				{
					if (!s.enabled) continue;
					s.time += dt * s.speed;
					WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
					if (mode == WrapMode.Loop || mode == WrapMode.ClampForever || mode == WrapMode.PingPong) continue;
					if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
				}
			}
		}
	}
}
