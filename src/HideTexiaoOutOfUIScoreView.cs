/*
 * Each frame, hides an effect that has left a UI panel by comparing its world y with the panel's
 * bottom-left and top-right corners. The corners are read once in Start.
 */
using UnityEngine;

public class HideTexiaoOutOfUIScoreView : MonoBehaviour 
{
	public UIPanel mUiPanel;
	public GameObject gameObjNeedActive;//特效
	
	public float itemSize = 100;//非常非常关键！！ //每一项的尺寸（列表的Item）
	
	private Vector3 buttom;
	private Vector3 upPostion;
	private bool isInitPostion = false;
	
	// Use this for initialization
	void Start () 
	{
		if (mUiPanel != null)
		{
			Vector3[] vec3 = mUiPanel.worldCorners;
			buttom = vec3[0];
			upPostion = vec3[2];
			isInitPostion =true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isInitPostion )
		{
			if (gameObjNeedActive == null)
			{
				isInitPostion = false;
				return;
			}
			
			gameObjNeedActive.SetActive(true);
			// The effect is probed itemSize/2 - 10 units higher; with itemSize 100 that is 40
			// units up. It hides if that point is above the top corner, and its unshifted position
			// is then tested against the bottom.
			gameObjNeedActive.transform.localPosition +=new Vector3(0,itemSize/2-10,0);
			if (gameObjNeedActive.transform.position.y > upPostion.y)
			{
				gameObjNeedActive.SetActive(false);
			}
			gameObjNeedActive.transform.localPosition -=new Vector3(0,itemSize/2-10,0);
			if (gameObjNeedActive.transform.position.y < buttom.y)
			{
				gameObjNeedActive.SetActive(false);
			}
		}
	}
}
