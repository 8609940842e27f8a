/*
 * On Awake, copies the screen's pixel width into Globe.screenWorldWidth, which UIStage converts
 * into page spacing.
 */
using UnityEngine;

public class FishArrange : MonoBehaviour {
	public FishArrange()
	{
	}
	void Awake () 
	{
		Globe.screenWorldWidth = Screen.width;
		ArrangeDo();
	}
	
	void Start () {
		
	}
	void Update () {
	
	}
	
	void ArrangeDo()
	{
	}
	
	
}
