using UnityEngine;

/// <summary>
/// Puts the pet in use beside the runner; once the run starts it follows the runner with a short
/// lag.
/// </summary>
public class PetPositionFix : MonoBehaviour
{
    private static readonly Vector3 offset = new Vector3(-1.5f, 1f, -1.5f);
    private GameObject pet = null;
    private bool following;

    /// <summary>
    /// Creates the pet only once, and nothing when no pet is in use.
    /// </summary>
    public void SetupPetPosition()
    {
        Pet usedPet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();
        if (pet == null && usedPet != null)
        {
            pet = (GameObject)Instantiate(Resources.Load("pets/" + usedPet.model));
            pet.transform.parent = Player.sharedPlayer().transform.parent;
            pet.transform.localRotation = Quaternion.identity;
            pet.transform.localPosition = Player.sharedPlayer().transform.localPosition + offset;
        }
    }

    public void StartFollowPlayer()
    {
        following = true;
    }

    void LateUpdate()
    {
        if (following && pet != null)
        {
            pet.transform.localPosition = Vector3.Lerp(pet.transform.localPosition, Player.sharedPlayer().transform.localPosition + offset, 5f * Time.deltaTime);
        }
    }
}
