using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pet bag of the pet page. Child 0 is the inactive cell template; every pet gets a copy after it,
/// named by the pet id: its picture on child 1, the not-owned cover on child 2, and the equipped marks
/// (child 0's child 0 on and child 1 off, child 3 on) on the pet in use.
/// </summary>
public class PetPageBag : MonoBehaviour
{
	public static Dictionary<int, GameObject> IdToGameObject = new Dictionary<int, GameObject>();

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_REFRESH_BAG);
	}

	void OnEnable()
	{
		RefreshPetBag();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_INFO);
	}

	public void RefreshPetBag()
	{
		for (int i = transform.childCount - 1; i > 0; i--)
		{
			GameObject old = transform.GetChild(i).gameObject;
			old.transform.parent = null;
			Destroy(old);
		}
		IdToGameObject.Clear();

		GameObject template = transform.GetChild(0).gameObject;
		Pet usedPet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
		foreach (Pet pet in ServiceFactory.SharedFactory.GetPetDataService().GetAllPets())
		{
			bool isUsed = usedPet != null && usedPet.id == pet.id;
			GameObject cell = (GameObject)Instantiate(template);
			cell.name = pet.id.ToString();
			cell.transform.parent = transform;
			cell.transform.localScale = Vector3.one;
			cell.SetActive(true);
			cell.transform.GetChild(0).GetChild(0).gameObject.SetActive(isUsed);
			cell.transform.GetChild(0).GetChild(1).gameObject.SetActive(!isUsed);
			cell.transform.GetChild(1).GetComponent<UISprite>().spriteName = pet.image;
			cell.transform.GetChild(2).gameObject.SetActive(!pet.owned);
			cell.transform.GetChild(3).gameObject.SetActive(isUsed);
			IdToGameObject[pet.id] = cell;
		}
		GetComponent<UIGrid>().repositionNow = true;
	}
}
