/*
 * Shows the equipped tail and pet in two child slots, filled with names and sprites from the
 * services. A Start-time observer registration for UI_EQUIPED_TAIL_AND_PET_REFRESH precedes the
 * refresh. The page buttons forward to the HomeControler two levels up.
 */
using UnityEngine;

public class EquipedTailAndPet : MonoBehaviour {

	
	// Use this for initialization
	void Start () {

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EQUIPED_TAIL_AND_PET_REFRESH);

		tailObj=transform.GetChild(0).gameObject;
		petObj=transform.GetChild(1).gameObject;
		// Requires the grandparent to carry a HomeControler.
		homeControl=transform.parent.parent.GetComponent<HomeControler>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void RefreshEquipedTailAndPet()
	{
		UILabel tailName=tailObj.transform.GetChild(1).GetComponent<UILabel>();
		Tail tail=ServiceFactory.SharedFactory.GetTailService().GetUsedTail();

		// While the guide index is 0, tail 6 is shown whatever is equipped.
		if( ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()==0 )	// 新手引导 
		{
			tail = ServiceFactory.SharedFactory.GetTailService().GetTail(6);
		}

		if (tail!=null) {
			tailObj.SetActive(true);
			// The pet slot sits at -45 beside a visible tail and moves to -210, the tail's spot,
			// when there is none.
			petObj.transform.localPosition=new Vector3(-45,0,0);
			tailName.text=tail.name;
			tailObj.transform.GetChild(0).GetComponent<UISprite>().spriteName=tail.image;
		}else{
			tailObj.SetActive(false);
			petObj.transform.localPosition=new Vector3(-210,0,0);
		}


		UILabel petName=petObj.transform.GetChild(1).GetComponent<UILabel>();
		Pet pet=ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		if (pet!=null) {
			petObj.SetActive(true);
			petName.text=pet.name;
			petObj.transform.GetChild(0).GetComponent<UISprite>().spriteName=pet.image;
		}else{
			petObj.SetActive(false);
		}
	}


	void GoToPetPage()
	{
		
		homeControl.HomeGotoPet();
	}

	void GoToTailPage()
	{
		homeControl.HomeGoToTail();

	}



	GameObject tailObj;
	GameObject petObj;
	HomeControler homeControl;
	

}
