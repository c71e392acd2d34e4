// Stands in for Unity's art and 3D pieces: Sprite, Texture, Texture2D, Material, Renderer, MeshRenderer,
// TextMesh, ParticleSystem and Animator. Art is a blank placeholder and nothing is drawn or animated;
// these keep what they are given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// A blank texture: the pixels are not kept, only the size.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes any image file's bytes; the image stays blank. Empty data is refused, as Unity refuses
		// data it cannot read.
		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 0;
		}
	}

	public class Sprite : Object
	{
		// A blank sprite: the texture's pixels are not kept.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		// For Resources.Load's blank placeholders.
		internal Material()
		{
		}

		public Material(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}

	public class Renderer : Component
	{
		List<Material> slots = new List<Material>();

		// A copy of the material slots, as Unity hands out per-renderer copies.
		public Material[] materials
		{
			get
			{
				return slots.ToArray();
			}
			set
			{
				slots = new List<Material>(value);
			}
		}

		public Material[] sharedMaterials
		{
			get
			{
				return slots.ToArray();
			}
			set
			{
				slots = new List<Material>(value);
			}
		}

		// The first slot; setting it leaves the other slots as they are.
		public Material sharedMaterial
		{
			get
			{
				return slots.Count > 0 ? slots[0] : null;
			}
			set
			{
				if (slots.Count == 0)
				{
					slots.Add(value);
				}
				else
				{
					slots[0] = value;
				}
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
	}

	public class ParticleSystem : Component
	{
		// No particles are drawn here.
		public void Play()
		{
		}
	}

	public class Animator : Behaviour
	{
		// No animation runs here; the trigger is not kept.
		public void SetTrigger(string name)
		{
		}
	}
}
