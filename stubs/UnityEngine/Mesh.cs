// Stand-in for Unity's Mesh and MeshFilter (engine not here): plain vertex data.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
}
