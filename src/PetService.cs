/*
 * Loads the pet table from the PetDataTest text resource once, in the constructor, and keeps the
 * Pet objects in memory. Owned, level and lock flags are mirrored to PreviewLabs PlayerPrefs under
 * a key prefix plus the pet id. Their setters change both the in-memory Pet and the saved value,
 * so GetPet and GetAllPets show the change at once. A purchase either owns and unlocks a pet or
 * raises its level toward the top level for its quality, which the game data service supplies.
 */
using LitJson;
using PreviewLabs;
using System.Collections.Generic;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class PetService : IPetService
{
    public static string USED_PET_ID_KEY = "USED_PET_ID_KEY";
    private static string PET_OWNED_KEY = "PET_OWNED_KEY";
    private static string PET_LEVEL_KEY = "PET_LEVEL_KEY";
    private static string PET_LOCK_KEY = "PET_LOCK_KEY";
    private static string PET_TX_KEY = "PET_TX_KEY";
    private static string ANY_PET_EQUIPMENT_KEY = "ANY_PET_EQUIPMENT_KEY";

    private IList<Pet> pets;
    private int defaultPetId = -1;

    public PetService()
    {
        TextAsset petTextAsset = (TextAsset)Resources.Load("PetDataTest");
        string[] lines = petTextAsset.text.Split('\n');
        pets = new List<Pet>();
        for (int i = 0; i < lines.Length; i++)
        {
            // Reading stops at the first blank line, so nothing after it is loaded.
            if (lines[i].Trim().Length == 0)
                break;
            // Fields are taken by position, 0 to 10, from the split line; the skills field at 10
            // must be JSON.
            string[] words = DeleteStringBlank.DeleteBlank(lines[i].Split('\t', ' '));
            Pet pet = new Pet();
            pet.name = words[0];
            pet.id = int.Parse(words[1]);
            pet.quality = int.Parse(words[2]);
            pet.lockPrice = int.Parse(words[3]);
            pet.onLockLevel = int.Parse(words[4]);
            pet.onLockPrice = int.Parse(words[5]);
            pet.onLockPriceType = words[6];
            pet.model = words[7];
            pet.desc = words[8];
            pet.image = words[9];
            pet.skills = JsonMapper.ToObject(words[10]);
            pet.owned = GetPetOwnedStatus(pet.id);
            pet.level = GetPetLevel(pet.id);
            // The lock flag is seeded only when no saved value exists: a pet with an unlock level
            // above 0 starts locked, and any other pet starts unlocked.
            if (!PlayerPrefs.HasKey(PET_LOCK_KEY + pet.id))
                PlayerPrefs.SetBool(PET_LOCK_KEY + pet.id, pet.onLockLevel > 0, false);
            pet.isLock = GetPetLockStatus(pet.id);
            pets.Add(pet);
        }
    }

    public Pet GetPet(int petId)
    {
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].id == petId)
            {
                return pets[i];
            }
        }
        return null;
    }

    public IList<Pet> GetAllPets()
    {
        return pets;
    }

    // Draws a pet id by the buy-pet odds (running totals out of 100); null when the draw falls outside them.
    public Pet BuyPetSet(bool ishighQuality)
    {
        IGameDataService gameDataService = ServiceFactory.SharedFactory.GetGameDataService();
        float[] probability = ishighQuality ? gameDataService.GetBuyPetDiamondProbability() : gameDataService.GetBuyPetCoinProbability();
        // The odds are running totals. With {50, 80, 100}, a key of 65 fails slot 0 (65 > 50) and
        // matches slot 1 (65 <= 80 and 65 > 50), so index is 1.
        float key = Random.value * 100;
        int index = -1;
        for (int i = 0; i < probability.Length; i++)
        {
            if (key <= probability[i] && (i == 0 || key > probability[i - 1]))
            {
                index = i;
                break;
            }
        }
        // The slot index is looked up as a pet id; a key above the last total leaves index at -1.
        Pet pet = GetPet(index);
        if (pet == null)
            return null;
        BuyTargetPet(pet.id);
        return pet;
    }

    // A repeat of an owned pet raises its level by one, up to the top level for its quality.
    public void BuyTargetPet(int targetId)
    {
        Pet pet = GetPet(targetId);
        // A first purchase owns the pet and also unlocks it. A repeat at the top level changes
        // nothing, and an id with no pet fails on the null GetPet result.
        if (!pet.owned)
        {
            OwnPet(pet.id);
        }
        else if (CanGoToNextLevel(pet.id))
        {
            SetPetLevel(pet.id, pet.level + 1);
        }
    }

    public void UpgradePet(int petId)
    {
        if (!CanGoToNextLevel(petId))
            return;
        SetPetLevel(petId, GetPet(petId).level + 1);
        // The task service receives the new level, read after SetPetLevel has stored it.
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PET_UPGRADE, GetPet(petId).level);
    }

    public void SetDefaultPet(int petId)
    {
        defaultPetId = petId;
    }

    public Pet GetDefaultPet()
    {
        // With no default set, the first pet loaded from the table is returned.
        if (defaultPetId == -1)
            return pets[0];
        return GetPet(defaultPetId);
    }

    public Pet GetUsedPet()
    {
        // Returns null when no pet was ever used; a saved id that no loaded pet has also gives
        // null through GetPet.
        if (!PlayerPrefs.HasKey(USED_PET_ID_KEY))
            return null;
        return GetPet(PlayerPrefs.GetInt(USED_PET_ID_KEY));
    }

    public void UsePet(int petId)
    {
        PlayerPrefs.SetInt(USED_PET_ID_KEY, petId, true);
        // Using any pet also sets the any-pet-equipped flag, which no code in this class clears.
        SetIsHaveanyOnePetEquipMent();
    }

    public void SetPetOwnedStatus(int petId, bool owned)
    {
        GetPet(petId).owned = owned;
        PlayerPrefs.SetBool(PET_OWNED_KEY + petId, owned, true);
    }

    public bool GetPetOwnedStatus(int petId)
    {
        return PlayerPrefs.GetBool(PET_OWNED_KEY + petId);
    }

    public void SetPetLevel(int petId, int level)
    {
        GetPet(petId).level = level;
        PlayerPrefs.SetInt(PET_LEVEL_KEY + petId, level, true);
    }

    public int GetPetLevel(int petId)
    {
        if (!PlayerPrefs.HasKey(PET_LEVEL_KEY + petId))
            PlayerPrefs.SetInt(PET_LEVEL_KEY + petId, 1, false);
        return PlayerPrefs.GetInt(PET_LEVEL_KEY + petId);
    }

    public bool CanGoToNextLevel(int petId)
    {
        Pet pet = GetPet(petId);
        // For example, with a top level of 5, level 4 can go up and level 5 cannot.
        return pet.level < ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(pet.quality);
    }

    public string[] GetNowUsedPetSkills()
    {
        Pet pet = GetUsedPet();
        if (pet == null)
            return null;
        return GetPetSkillsWithID(pet.id);
    }

    public string[] GetPetSkillsWithID(int id)
    {
        Pet pet = GetPet(id);
        // Returns null, not an empty array, for an unknown id or a pet with no skills; each skill
        // is its JSON element's ToString.
        if (pet == null || pet.skills.Count == 0)
            return null;
        string[] petSkills = new string[pet.skills.Count];
        for (int i = 0; i < pet.skills.Count; i++)
        {
            petSkills[i] = pet.skills[i].ToString();
        }
        return petSkills;
    }

    public void OwnPet(int petId)
    {
        SetPetOwnedStatus(petId, true);
        OnlockPet(petId);
    }

    public void SetPetLockStatus(int petId, bool owned)
    {
        GetPet(petId).isLock = owned;
        PlayerPrefs.SetBool(PET_LOCK_KEY + petId, owned, true);
    }

    public bool GetPetLockStatus(int petId)
    {
        return PlayerPrefs.GetBool(PET_LOCK_KEY + petId);
    }

    public void OnlockPet(int petId)
    {
        SetPetLockStatus(petId, false);
    }

    public void SetPetTX(int petId)
    {
        PlayerPrefs.SetBool(PET_TX_KEY + petId, true, true);
    }

    public bool GetPetTx(int petId)
    {
        return PlayerPrefs.GetBool(PET_TX_KEY + petId);
    }

    public void UnlockPetByLevel(int level)
    {
        // Unlocks every still-locked pet whose unlock level is at most the given level; with level
        // 10, a locked pet with onLockLevel 10 is unlocked.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].isLock && pets[i].onLockLevel <= level)
            {
                OnlockPet(pets[i].id);
            }
        }
    }

    public void SetIsHaveanyOnePetEquipMent()
    {
        PlayerPrefs.SetBool(ANY_PET_EQUIPMENT_KEY, true, true);
    }

    public bool GetIsHvaeOnyOnePetEquipMent()
    {
        return PlayerPrefs.GetBool(ANY_PET_EQUIPMENT_KEY);
    }
}
