/*
 * A random picker: a left click starts showing a random foodList entry on the third child's
 * UILabel every frame. A right click stops it and plays a particle effect that is destroyed after
 * three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextTest : MonoBehaviour {


	int index=0;
	int id=0;
	IList<string> foodList;
	bool isStart;
	void Start () {
	
		foodList = new List<string>();
		foodList.Add("真味面馆");
		foodList.Add("牛王庙");
		foodList.Add("豌豆面");
		foodList.Add("勾魂面");
		foodList.Add("给机会");
		foodList.Add("串串");
		foodList.Add("鸡汤铺子");
		foodList.Add("蘸水肥肠");
		foodList.Add("万达皇城庙");
		foodList.Add("万达闷锅锅");
		foodList.Add("万达负一楼");
		foodList.Add("万达豆腐");
		foodList.Add("糊涂面");
		foodList.Add("老成都杂酱面");
		foodList.Add("烤肉");
		foodList.Add("冒菜");
		foodList.Add("新开火锅店");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
			isStart=true;
		}
		if(Input.GetMouseButtonDown(1))
		{
			isStart=false;
			GameObject pa=Instantiate(Resources.Load("particles/suijidaoju")) as GameObject;
			pa.transform.parent=transform;
			pa.transform.localPosition=Vector3.zero;
			pa.transform.localScale=Vector3.one;
			Destroy(pa,3.0f);
		}
		if(isStart)
		{
			// Random.Range with int bounds excludes the upper bound, so indices 0 to 16 cover all
			// seventeen entries.
			id=Random.Range(0,17);
			transform.GetChild(2).GetComponent<UILabel>().text = foodList[id];
		}
	}

	void StartFood()
	{
		isStart=true;
	}
	void StopFood()
	{
		isStart=false;
		// Keeps the last shown index when stopping.
		index=id;
	}
}
