/*
 * On Start, builds a six-entry int-to-float table, nests it under key 1 of an outer dictionary,
 * and logs dic1[1] and dic2[1][2], which are 0.1 and 0.3.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UpdateData : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Dictionary<int, float> dic1 = new Dictionary<int, float>();
        dic1.Add(1, 0.1f);
        dic1.Add(2, 0.3f);
        dic1.Add(3, 0.5f);
        dic1.Add(4, 0.7f);
        dic1.Add(5, 0.9f);
        dic1.Add(6, 1.1f);
        Debug.Log(dic1[1]);
        Dictionary<int, Dictionary<int, float>> dic2 = new Dictionary<int, Dictionary<int, float>>();
        dic2.Add(1, dic1);
        Debug.Log(dic2[1][2]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
