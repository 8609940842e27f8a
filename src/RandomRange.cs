/*
 * Each frame pins the object at a local x,y re-randomised within fixed bounds every three seconds,
 * starting at 0,0.
 */
using UnityEngine;

public class RandomRange : MonoBehaviour {

	private float time = 0;
	private float x;
	private float y;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		time += Time.deltaTime;

		if(time > 3f){
			x = Random.Range(-219.7462f, 227.1326f);
			y = Random.Range(164.3480f, 371.1679f);	
			time = 0;
		}
		transform.localPosition = new Vector3 (x, y, transform.localPosition.z);
	}
}
