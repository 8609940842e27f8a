using UnityEngine;

/// <summary>
/// Placeholder component; both cheat methods are empty.
/// </summary>
public class InGameCheats : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void cheat_0()
	{
	}
	void cheat_1()
	{
	}
}
