/*
 * Shows one lineup character's model on the shared player and cycles through the lineup members.
 * Awake gathers the character ids and pooled model paths of the filled lineup slots. Start builds
 * two scale tweens, attaches the first model under the player's fourth child and sets up the tail,
 * pet and elf positions. SwitchToNextMember returns the current model to the pool and attaches the
 * next one, wrapping around. It then plays the normal or the enlarged squash tween.
 */
using UnityEngine;
using Holoville.HOTween;

public class SelectCharacter : MonoBehaviour
{
    /// <summary>
    /// These are pooled model paths, kept parallel to characterIds; only the first characterCount
    /// entries are filled.
    /// </summary>
    string[] characterChange;
    int[] characterIds;
    /// <summary>
    /// Index of the member whose model is currently shown.
    /// </summary>
    int characterNumber = 0;
    GameObject playingRole;
    Player playerScript;

    /// <summary>
    /// Number of lineup slots that were not -1. It is the modulus used when cycling members.
    /// </summary>
    int characterCount;

    /// <summary>
    /// Squash-and-restore tween on the player's fourth child. It is kept alive so each switch can
    /// restart it.
    /// </summary>
    Sequence seq;
    /// <summary>
    /// The same tween for when the player is enlarged, going from scale 3 down to 2.5.
    /// </summary>
    Sequence seqInEnlarge;

    GameObject tempPlayer;

    void Awake()
    {
        characterChange = new string[3];
        characterIds = new int[3];
        characterCount = 0;

        int[] lineUp = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        // Slots holding -1 are skipped. For a lineup {5, -1, 7}, the ids land at indexes 0 and 1,
        // and characterCount ends at 2.
        for (int i = 0;i<lineUp.Length;i++) {
            if (lineUp[i] != -1) {
                characterIds[characterCount] = ServiceFactory.SharedFactory.GetCardService().GetCard(lineUp[i]).characterId;
                characterChange[characterCount] = "InGameCharacters/character" + characterIds[characterCount];
                // Each model is fetched from the pool and handed straight back, before any model
                // is shown.
                GameObject temp = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[characterCount]);
                ObjectPool.DefaultObjectPool.returnObjectToPool(temp);
                characterCount++;
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        playerScript = Player.sharedPlayer();
        seq = new Sequence();
        seq.autoKillOnComplete = false;
        // The stretch to (2, 1.2, 1.2) takes 0.15 s and the return to 1 takes another 0.15 s,
        // about 0.3 s per restart.
        seq.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(2.0f, 1.2f, 1.2f))));
        seq.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f))));

        seqInEnlarge = new Sequence();
        seqInEnlarge.autoKillOnComplete = false;
        seqInEnlarge.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(3.0f, 3.0f, 3.0f))));
        seqInEnlarge.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(2.5f, 2.5f, 2.5f))));

        characterNumber = 0;
        // Start always shows member 0 and hides its third child; SelectRole later turns that child
        // on.
        playingRole = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[0]);
        playingRole.transform.parent = playerScript.transform.GetChild(3).GetChild(0);
        playingRole.transform.localPosition = new Vector3(0, 0, 0);
        playingRole.transform.GetChild(2).gameObject.SetActive(false);

        // This layer check uses the character of the first continuous lineup entry, not
        // characterIds[0].
        SetCharactorLayer(ServiceFactory.SharedFactory.GetCardService().GetCard(ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp()[0]).characterId);

        Player.sharedPlayer().GetComponent<TailPositionFix>().SetupTailPosition();
        Player.sharedPlayer().GetComponent<PetPositionFix>().SetupPetPosition();
        Player.sharedPlayer().GetComponent<ElfPositionFix>().SetupElfPosition();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetCharactorLayer(int playingRoleIndex)
    {
        Debug.Log("??????????????????????????????????????????????+ playingRoleIndex=" + playingRoleIndex);
        // Only character id 25 has two deep descendants moved to layer 0; every other id leaves
        // the layers as they are.
        if (playingRoleIndex == 25)
        {
            Debug.Log(playingRole.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(3).GetChild(0).GetChild(1).GetChild(0).gameObject.name);
            playingRole.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(3).GetChild(0).GetChild(1).GetChild(0).gameObject.layer = 0;
            playingRole.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetChild(1).GetChild(0).gameObject.layer = 0;
        }
    }

    /// <summary>
    /// Replaces the shown model. The old one goes back to the pool, and the new one is parented
    /// under the player's model holder with an identity local transform. Its shadow, lane particle
    /// and lane animation components are enabled and its third child is shown.
    /// </summary>
    void SelectRole(int playingRoleIndex)
    {
        if (playingRole != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(playingRole);
        }
        playingRole = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[playingRoleIndex]);
        playingRole.transform.parent = playerScript.transform.GetChild(3).GetChild(0);
        playingRole.transform.localPosition = Vector3.zero;
        playingRole.transform.localRotation = Quaternion.identity;
        playingRole.transform.localScale = Vector3.one;
        playingRole.transform.GetChild(0).GetComponent<ShadowController>().enabled = true;
        // characterIds and characterChange share indexes, so the same index gives the id for the
        // layer check.
        SetCharactorLayer(characterIds[playingRoleIndex]);
        SwitchLaneParticleTurner particleTurner = playingRole.transform.GetChild(1).GetChild(0).GetComponent<SwitchLaneParticleTurner>();
        particleTurner.enabled = true;
        playingRole.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SwitchLaneAnimation>().enabled = true;
        playingRole.transform.GetChild(2).gameObject.SetActive(true);
        Player.sharedPlayer().GetComponent<TailPositionFix>().SetupTailPosition();
        characterNumber = playingRoleIndex;
        // Only one tween plays, chosen by whether Enlarge reports that it is enlarging.
        if (!Player.sharedPlayer().GetComponent<Enlarge>().isEnlarging())
        {
            seq.Restart();
        }
        else
        {
            seqInEnlarge.Restart();
        }
        // A switch made while the player is invincible starts the blink on the new model's
        // particle turner.
        if (Player.sharedPlayer().isInvincible())
        {
            particleTurner.StartBlink();
        }
    }

    public void SwitchToNextMember()
    {
        int[] lineUp = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
            // The index wraps around: with characterCount 3 and characterNumber 2, (2 + 1) % 3
            // gives 0.
            SelectRole((characterNumber + 1) % characterCount);
    }

    public string GetNextMemberModel()
    {
            // Gives the model path the next switch would load, without changing any state.
            return characterChange[(characterNumber + 1) % characterCount];
    }
}
