using UnityEngine;

public class tailTest : MonoBehaviour {


	/// <summary>
	/// Built at field initialization, before Start runs.
	/// </summary>
	public ITailService testTail=new TailService();
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
