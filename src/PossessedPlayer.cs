using UnityEngine;

/// <summary>
/// Empty behaviour.
/// </summary>
public class PossessedPlayer : MonoBehaviour {
	public PossessedPlayer()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
