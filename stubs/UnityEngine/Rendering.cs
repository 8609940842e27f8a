// Stand-in for Unity's renderers, materials and render settings (engine not here): plain fields, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float v) ? v : 0f;
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				if (instance == null) { instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); sharedMaterial = instance; }
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}
}
