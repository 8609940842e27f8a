/*
 * Each time the label is enabled, it shows a random tip from the list loaded once in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingTips : MonoBehaviour 
{
	private IList<string> tipsData;
	// Use this for initialization
	void Awake () 
	{
		tipsData = ServiceFactory.SharedFactory.GetGameDataService().GetTipsData();
	}
	void Start()

	{
	}
	void Update()
	{
	
	}
	void OnEnable()
	{
		// The integer Random.Range excludes its maximum, so the index stays inside the list.
		GetComponent<UILabel>().text = tipsData[Random.Range(0,tipsData.Count)];
	}
}
