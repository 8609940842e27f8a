using UnityEngine;
using System;

public class TimeTest : MonoBehaviour {


	DateTime date1 = new DateTime(1971,7,7,16,20,00);
	private DateTime date2 = DateTime.Now;
	int diff = 0;
	// Use this for initialization
	void Start () {
		// Rebuilds the total seconds of the span from its parts; a 1-day, 2-hour gap gives 86400 +
		// 7200 = 93600.
		diff= ((date2-date1).Days) * 24 * 60 * 60 + ((date2-date1).Hours) * 60 * 60 + ((date2-date1).Minutes) * 60 + ((date2-date1).Seconds);
		Debug.Log(diff);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
