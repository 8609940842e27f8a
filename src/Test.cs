/*
 * Holds an empty Test behaviour and ShowVertex, which logs its mesh's vertex count once at start.
 */
using UnityEngine;





public class Test : MonoBehaviour
{
	private int situation = 0;
	private void Start()
	{

	}
	private void Update()
	{


	}

	private void test()
	{

	}
	private void GetEvolutionTeam()
	{
	}

}

public class ShowVertex : MonoBehaviour
{
	void Start()
	{
		// Needs a MeshFilter on the same object.
		Mesh mesh = this.GetComponent<MeshFilter> ().sharedMesh;
		Debug.Log ("mesh count " + mesh.vertices.Length);
	}
	void Update()
	{

	}
}
