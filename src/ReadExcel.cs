/*
 * At Start, splits a Resources text table on newlines and tabs and parses each piece as an
 * integer, then logs one value per frame until all have been shown.
 */
using UnityEngine;

public class ReadExcel : MonoBehaviour {
	public TextAsset test;
	public string[] datas;

	public int[] int1;
	
	public int testcount;
		
	void Start () {
		test = (TextAsset)Resources.Load("EXPForNextCardLevel");
		
		datas=test.text.Split('\n','\t');
		
		int1 = new int[datas.Length];
		for(int i=0;i<datas.Length;++i){
			
			int1[i] = int.Parse(datas[i]);
			
		} 
	}
	
	void Update () {
		if(testcount<int1.Length)
		{
		Debug.Log(int1[testcount]);
		testcount++;
		}
	}
}
