/*
 * Handles the player touching the side of a small obstacle during a lane change. It shows a touch
 * particle on the side of the movement, bounces the player back through moveBackLeftRight and
 * restarts the crash sound. When the player has enlargeInvincible, it sends the obstacle's whole
 * root object flying.
 */
using UnityEngine;
public class LittleObstacleSide : MonoBehaviour
{

    private Player playerScript;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            // Reacts only while leftRightDuration is not -1, the player is not auto-turning and
            // shouldNotBounce is off.
            if (playerScript.leftRightDuration != -1  &&  !playerScript.IsAutoTurning() && !playerScript.shouldNotBounce)
            {
                // Leftward moves (middle to left, right to middle) place the particle at local x
                // -0.2; rightward moves place it at 0.2 and mirror it with x scale -1.
                if (Player.sharedPlayer().lastLeftRightStatus == LeftRightStatus.MIDDLE && Player.sharedPlayer().leftRightStatus == LeftRightStatus.LEFT
                    || Player.sharedPlayer().lastLeftRightStatus == LeftRightStatus.RIGHT && Player.sharedPlayer().leftRightStatus == LeftRightStatus.MIDDLE)
                {
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().CreateTouchSideObsticeleParicle();
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localPosition = new Vector3(-0.2f, 0.25f, 0);
                }
                if (Player.sharedPlayer().lastLeftRightStatus == LeftRightStatus.MIDDLE && Player.sharedPlayer().leftRightStatus == LeftRightStatus.RIGHT
                    || Player.sharedPlayer().lastLeftRightStatus == LeftRightStatus.LEFT && Player.sharedPlayer().leftRightStatus == LeftRightStatus.MIDDLE)
                {
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().CreateTouchSideObsticeleParicle();
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localPosition = new Vector3(0.2f, 0.25f, 0);
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localScale = new Vector3(-1, 1, 1);
                }
                playerScript.moveBackLeftRight(gameObject);
                // Stop then Play restarts the sound from its beginning when it is already playing.
                if (Player.sharedPlayer().playerCrashAudio.isPlaying)
                {
                    Player.sharedPlayer().playerCrashAudio.Stop();
                    Player.sharedPlayer().playerCrashAudio.Play();
                }
                else
                {
                    Player.sharedPlayer().playerCrashAudio.Play();
                }

                if (Player.sharedPlayer().enlargeInvincible)
                {
                    // Climbs to the topmost transform so the entire obstacle hierarchy flies away,
                    // not just this side collider.
                    var tempParent = this.transform;
                    while (tempParent.parent != null)
                    {
                        tempParent = tempParent.transform.parent;
                    }
                    Player.sharedPlayer().GetFlyAway().Flyaway(tempParent.gameObject);
                }
            }
        }
    }

}
