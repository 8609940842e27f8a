using UnityEngine;

/// <summary>
/// Sums 100 million integers in Start, blocking the frame; logs every 10 million steps.
/// </summary>
public class AsynTestLoadedObject : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		int a = 0;
		for(int i = 0; i< 100000000; i++)
		{
			a += i;
			// Logs at i = 0, 10,000,000, and so on, ten lines in total.
			if(i % 10000000 == 0)
			{
				Debug.Log("a : " + a + " i = " + i);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
