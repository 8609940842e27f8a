/*
 * Declares pet operations keyed by int pet id: lookup, purchase, upgrade, level, and owned and
 * lock flags. A default pet and a pet in use are reached through separate getters and setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IPetService
{
	Pet GetPet(int petId) ;
	IList<Pet> GetAllPets();	   
	/// <summary>
	/// Returns the Pet, unlike BuyTargetPet, which returns nothing for a chosen id.
	/// </summary>
	Pet BuyPetSet(bool ishighQuality);
	void BuyTargetPet(int targetId);
	void UpgradePet (int petId);
	void SetDefaultPet(int petId);
	Pet GetDefaultPet();
	Pet GetUsedPet ();
	void UsePet(int petId);
	/// <summary>
	/// The owned and lock flags each have a setter and getter that take the pet id;
	/// SetPetLockStatus names its flag parameter owned.
	/// </summary>
	void SetPetOwnedStatus(int petId, bool owned);
	bool GetPetOwnedStatus(int petId);
	void SetPetLevel(int petId, int level);
	int GetPetLevel(int petId);
	bool CanGoToNextLevel (int petId);
	/// <summary>
	/// Skill lists come back as string arrays, either for the pet in use or for a given id.
	/// </summary>
	string [] GetNowUsedPetSkills ();
	string [] GetPetSkillsWithID (int id);
	void OwnPet (int petId);
	void SetPetLockStatus (int petId, bool owned);
	bool GetPetLockStatus (int petId);
	void OnlockPet (int petId);
	void SetPetTX (int petId);
	bool GetPetTx (int petId);
	void UnlockPetByLevel (int level);
	void SetIsHaveanyOnePetEquipMent ();
	bool GetIsHvaeOnyOnePetEquipMent ();
}
