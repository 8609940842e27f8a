/*
 * Fills one reward popup panel: SetPopUpData clears earlier reward clones, writes the level number
 * as two digit labels for level types 0 and 1, and clones a template slot for one or two rewards.
 * SetTempData then decorates each clone by the first letter of its reward type. t rewards get a
 * card prefab, while c, b and p rewards get the object built by RewardService, each with its own
 * scale, offset, label style and sprite depths, plus a pooled particle effect. Child 2 of the
 * panel is the reward container, and its child 0 is the template that is cloned and never
 * destroyed.
 */
using UnityEngine;

public class RewardPopUpSet : MonoBehaviour {

	
	
	//Get Mian Task Prize
	private GameObject rewardParent;
	private GameObject rewardTempPrefab;
	
	
	
	private ITaskService taskService;
	
	

	public void SetPopUpData(Task task,int currentLevel)
	{
		rewardParent = transform.GetChild(2).gameObject;
		rewardTempPrefab  = transform.GetChild(2).GetChild(0).gameObject;
		taskService = ServiceFactory.SharedFactory.GetTaskService();
		// Cleanup starts at index 1 to keep the template; Destroy is deferred, so the child count
		// stays fixed during the loop and every old clone is removed.
		if(transform.GetChild(2).childCount>1)
		{
			for(int i = 1;i<transform.GetChild(2).childCount;i++)
			{
				Destroy(transform.GetChild(2).GetChild(i).gameObject);
			}
		}
		Debug.LogError("task.levelType   "+task.levelType);
		if(task.levelType==0||task.levelType==1)
		{
            // Label 3 takes the tens digit and label 2 the ones digit: 7 shows as 0 and 7, and 23
            // as 2 and 3.
            if(currentLevel<10)
            {
                transform.GetChild(1).GetChild(5).GetChild(3).GetComponent<UILabel>().text = "0";
                transform.GetChild(1).GetChild(5).GetChild(2).GetComponent<UILabel>().text =  ""+currentLevel;
            }
            else
            {
                transform.GetChild(1).GetChild(5).GetChild(3).GetComponent<UILabel>().text = currentLevel.ToString()[0].ToString();
                transform.GetChild(1).GetChild(5).GetChild(2).GetComponent<UILabel>().text =  currentLevel.ToString()[1].ToString();
            }
		}
		
		// With no rewards nothing is cloned; one reward sits centred and hides the object at child
		// 1/4/6, which stays visible when there are more.
		if(task.rewards.Count==1)
		{
			GameObject temp = Instantiate(rewardTempPrefab) as GameObject;
			temp.transform.parent = rewardParent.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			temp.SetActive(true);
			SetTempData(temp,0,task);
			transform.GetChild(1).GetChild(4).GetChild(6).gameObject.SetActive(false);
		}
		else if(task.rewards.Count>1)
		{
			// Only the first two rewards are shown, at x = -60 + i*120, so at -60 and 60.
			for(int i=0;i<2;i++)
			{	
				GameObject temp = Instantiate(rewardTempPrefab) as GameObject;
				temp.transform.parent = rewardParent.transform;

				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = new Vector3(-60,0,0)+i*new Vector3(120,0,0);
				temp.SetActive(true);
				SetTempData(temp,i,task);
				transform.GetChild(1).GetChild(4).GetChild(6).gameObject.SetActive(true);
			}
		}
	}
	
	public void ReturnTexiao()
	{
		if(transform.GetChild(2).childCount>1)
		{
			for(int i = 1;i<transform.GetChild(2).childCount;i++)
			{
			}
		}
	}
	
	/// <summary>
	/// Fills one cloned slot with reward iRewardIndex: the slot's child 1 label gets x and the
	/// count (e.g. x5), then the rest depends on the first letter of rewardType, which must be
	/// non-empty because Substring(0,1) throws on an empty string.
	/// </summary>
	private void  SetTempData(GameObject temp,int iRewardIndex,Task task)
	{
		temp.transform.GetChild(1).GetComponent<UILabel>().text = "x" + task.rewards[iRewardIndex].rewardCount;
		// t rewards get a RewardCard prefab whose icon sprite name is element 1 of the array from
		// GetRewardSprite with true; this branch returns, so the code after it handles only other
		// letters.
		if(task.rewards[iRewardIndex].rewardType.Substring(0,1).Equals("t"))
		{
			GameObject cardTemp = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/RewardCard"));
			cardTemp.transform.parent = temp.transform;
			cardTemp.transform.localPosition = Vector3.zero;
			cardTemp.transform.localScale = Vector3.one;

			string[] proHeadSprite = RewardService.GetRewardSprite(task.rewards[iRewardIndex].rewardType,true);

			cardTemp.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = proHeadSprite[1];
						
			// For t011 to t014 the name label is shifted 44 right and the count label cleared, and
			// t013 and t014 get a 48 by 57 icon; the steps below then reposition both labels, set
			// every t icon to 68 by 60 and refill both labels, replacing these values.
			if(task.rewards[iRewardIndex].rewardType.Equals("t011") || task.rewards[iRewardIndex].rewardType.Equals("t012") || task.rewards[iRewardIndex].rewardType.Equals("t013") ||task.rewards[iRewardIndex].rewardType.Equals("t014"))
			{
				cardTemp.transform.GetChild(1).localPosition = new Vector3(cardTemp.transform.GetChild(1).localPosition.x + 44,cardTemp.transform.GetChild(1).localPosition.y,cardTemp.transform.GetChild(1).localPosition.z);
				
			
				
				cardTemp.transform.GetChild(2).GetComponent<UILabel>().text = "";
				if(task.rewards[iRewardIndex].rewardType.Equals("t013")|| task.rewards[iRewardIndex].rewardType.Equals("t014"))	
				{
					cardTemp.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width = 48;
					cardTemp.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().height = 57;
				}
			}

			
			cardTemp.transform.GetChild(1).GetComponent<UILabel>().fontSize = 38;
			// Both labels are centred on the icon's x and placed 57 units below it.
			cardTemp.transform.GetChild(1).localPosition = new Vector3(cardTemp.transform.GetChild(0).GetChild(0).localPosition.x,cardTemp.transform.GetChild(0).GetChild(0).localPosition.y-57,0);
						
			
			cardTemp.transform.GetChild(2).GetComponent<UILabel>().fontSize = 38;
			cardTemp.transform.GetChild(2).localPosition = new Vector3(cardTemp.transform.GetChild(0).GetChild(0).localPosition.x,cardTemp.transform.GetChild(0).GetChild(0).localPosition.y-57,0);
			
			
			cardTemp.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width = 68;
			cardTemp.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().height = 60;
				
			// Depths order the card layers: effect texture at 5, the two child 3 sprites at 6 and
			// 7.
			cardTemp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().depth = 6;
			cardTemp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().width = 85;
			cardTemp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().height = 85;

			cardTemp.transform.GetChild(3).GetChild(1).GetComponent<UISprite>().depth = 7;
			cardTemp.transform.GetChild(3).GetChild(1).GetComponent<UISprite>().width = 70;
			cardTemp.transform.GetChild(3).GetChild(1).GetComponent<UISprite>().height = 70;

			// The name label takes element 0 of GetRewardSprite with false, and the count label
			// the bare count without the x.
			cardTemp.transform.GetChild(1).GetComponent<UILabel>().text =RewardService.GetRewardSprite(task.rewards[iRewardIndex].rewardType, false)[0];

			cardTemp.transform.GetChild(2).GetComponent<UILabel>().text = "" + task.rewards[iRewardIndex].rewardCount;
			// The effect comes from the shared object pool rather than Instantiate, parented to
			// the slot at 0.7 scale.
			GameObject dengji = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chuangguanjiangli",null,null);
			dengji.transform.parent = temp.transform;
			dengji.transform.localScale = new Vector3(0.7f,0.7f,1.0f);
			dengji.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			dengji.transform.GetChild(0).GetChild(0).GetComponent<UITexture>().depth = 5;
		    
			return;
		}
		// The pooled effect is parented to the reward object before the letter check, so it moves
		// with that object when a branch reparents it under the slot.
		GameObject temProp = RewardService.GetRewardGameObject(task.rewards[iRewardIndex].rewardType);
		
		GameObject dengji2 = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chuangguanjiangli",null,null);
		dengji2.transform.parent = temProp.transform;
		// c, b and p each reparent the reward object under the slot, restyle its count label with
		// no effect and the same opaque colour, set sprite depths, and pick their own scale and
		// offset; any other first letter gets none of this.
		if(task.rewards[iRewardIndex].rewardType.Substring(0,1).Equals("c"))
		{
			//物品 恢复 代币
			temProp.transform.parent = temp.transform;
			
			// The count label sits in child 0 for c rewards, child 7 for b and child 5 for p, each
			// with its own font size and vertical nudge.
			Transform transCoin = temProp.transform.GetChild(0);
			UILabel label = transCoin.GetComponent<UILabel>();
			label.fontSize = 60;
			transCoin.localPosition = new Vector3(transCoin.localPosition.x,transCoin.localPosition.y - 12,transCoin.localPosition.z);
			Color color =  new Color(0.40392157f,0.21176471f,0.05490196f,1.00f);
			label.effectStyle = UILabel.Effect.None;
			label.color = color;
				
			
		
			temProp.transform.GetChild(1).GetComponent<UISprite>().depth = 9;
			temProp.transform.GetChild(3).GetComponent<UISprite>().depth = 9;
			temProp.transform.GetChild(4).GetComponent<UISprite>().depth = 10;
			temProp.transform.GetChild(5).GetChild(0).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(5).GetChild(1).GetComponent<UISprite>().depth = 8;
			
			temProp.transform.localScale = new Vector3(0.65f,0.65f,0.65f);
			temProp.transform.localPosition = new Vector3(0.0f,-2.0f,0.0f);

			dengji2.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			dengji2.transform.localPosition = new Vector3(2.0f,8.0f,0.0f);
			
		}
		else if(task.rewards[iRewardIndex].rewardType.Substring(0,1).Equals("b"))
		{
			//能量
			temProp.transform.parent = temp.transform;
			
			Transform transCoin = temProp.transform.GetChild(7);
			transCoin.localScale = new Vector3(0.5f,0.5f,0.5f);
			UILabel label = transCoin.GetComponent<UILabel>();
			transCoin.GetComponent<UILabel>().fontSize = 45;
			transCoin.localPosition = new Vector3(transCoin.localPosition.x,transCoin.localPosition.y + 4,transCoin.localPosition.z);
			
			temProp.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(2).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(3).GetComponent<UISprite>().depth = 8;
			
			temProp.transform.GetChild(1).GetComponent<UISprite>().depth = 9;
			Color color =  new Color(0.40392157f,0.21176471f,0.05490196f,1.00f);
			label.effectStyle = UILabel.Effect.None;
			label.color = color;
			temProp.transform.localScale = new Vector3(0.85f,0.85f,0.85f);
			temProp.transform.localPosition = new Vector3(12.5f,-9f,0.0f);
			
			dengji2.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			dengji2.transform.localPosition = new Vector3(-12.0f,8.0f,0.0f);
			
		}
		else if(task.rewards[iRewardIndex].rewardType.Substring(0,1).Equals("p"))
		{
			temProp.transform.parent = temp.transform;
			
			Transform transCoin = temProp.transform.GetChild(5);
			transCoin.localScale = new Vector3(0.5f,0.5f,0.5f);
			UILabel label = transCoin.GetComponent<UILabel>();
			transCoin.GetComponent<UILabel>().fontSize = 43;
			transCoin.localPosition = new Vector3(transCoin.localPosition.x,transCoin.localPosition.y - 12,transCoin.localPosition.z);
			
			temProp.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(2).GetComponent<UISprite>().depth = 8;
			temProp.transform.GetChild(0).GetChild(1).GetChild(3).GetComponent<UISprite>().depth = 8;
			
			temProp.transform.GetChild(1).GetComponent<UISprite>().depth = 9;
			temProp.transform.GetChild(2).GetComponent<UISprite>().depth = 9;
			
			
			Color color =  new Color(0.40392157f,0.21176471f,0.05490196f,1.00f);
			label.effectStyle = UILabel.Effect.None;
			label.color = color;
			temProp.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			temProp.transform.localPosition = new Vector3(15.0f,-12f,0.0f);

			dengji2.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			dengji2.transform.localPosition = new Vector3(-8.0f,8.0f,0.0f);
		}
	}
}
