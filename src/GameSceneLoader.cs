using UnityEngine;
using System.Collections;

public class GameSceneLoader : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(GotoGameScene());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Loads the game scene as soon as this loader scene starts.
	/// </summary>
	private IEnumerator GotoGameScene()
	{
		AsyncOperation async = Application.LoadLevelAsync("sceneGameMaster");
		yield return async;
	}
}
