/*
 * Spins the object named Spinner forever with a tween while a GUI button additively loads the
 * TestAdditiveLoad scene in a coroutine. Once loading ends, the loaded HomePageTest object is
 * moved under the first child of MainUIRoot. The second button only logs.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class AsyncTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		GameObject spinner = GameObject.Find("Spinner");
		
		// The rotation is relative, 10 degrees per 0.2 s, and Incremental loops keep adding it, so
		// the spinner turns continuously instead of rocking back.
		HOTween.To(spinner.transform, 0.2f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 10), true)
		          .Loops(-1, Holoville.HOTween.LoopType.Incremental)
		          .Ease(EaseType.Linear));
	}
	void OnGUI()
	{
		if(GUI.Button(new Rect(100, 100, 100, 100), "load"))
		{
			StartCoroutine(loadObject());
		} 
		if(GUI.Button(new Rect(300, 100, 100, 100), "test"))
		{
			Debug.Log("a a a ");
		}
	}
	
	IEnumerator loadObject()
	{
		 AsyncOperation async = Application.LoadLevelAdditiveAsync("TestAdditiveLoad");
        yield return async;
        Debug.Log("Loading complete");
		GameObject homePage = GameObject.Find("HomePageTest");
		homePage.transform.parent = GameObject.Find("MainUIRoot").transform.GetChild(0);
		homePage.transform.localScale = Vector3.one;
		homePage.transform.localPosition = Vector3.one;
	}
}
