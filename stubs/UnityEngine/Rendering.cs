// Stand-in for Unity's renderers, materials and render settings (engine not here): plain fields, nothing is drawn.
namespace UnityEngine
{
	public class Material : Object
	{
		public int renderQueue = 2000;

		public void SetFloat(string propertyName, float value) { }
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled = true;

		public Material material
		{
			get
			{
				if (instance == null) instance = new Material();
				return instance;
			}
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}
}
