/*
 * Slides a pooled road obstacle's second child by a relative offset when Move is called. When the
 * slide ends, it plays sounds and triggers the effects of companion components. Awake looks up the
 * optional shark, falling-road, domino, rock and shaking-road components on the same object. Reset
 * rearms whichever of them exist, restores the child's original position and records the spawn
 * local y.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SideMover : PoolObjectBehavior {
    /// <summary>
    /// The offsets are added to the child's local position at Move time, over moveTime seconds.
    /// </summary>
    public float xOffset = -10;
    public float yOffset;
    public float moveTime = 2;

    /// <summary>
    /// The moving child's local position, captured in Awake and restored on every Reset.
    /// </summary>
    private Vector3 positionBackup;

    private SideSharkBite sideSharkBite;
    private RoadFallDown roadFallDown;
    private DominoRoad dominoRoad;
    private RockFall rockFall;
    private RoadShakeDown roadShakeDown;

    /// <summary>
    /// Local y of the spawn transform, recorded on Reset and read through GetLocalY.
    /// </summary>
    protected float localY;

    /// <summary>
    /// Move sets this and Reset clears it, so callers can tell whether this instance has already
    /// moved.
    /// </summary>
    private bool moved;

	// Use this for initialization
	void Start () {
		
	}

    void Awake()
    {
        positionBackup = transform.GetChild(1).localPosition;
        sideSharkBite = GetComponent<SideSharkBite>();
        roadFallDown = GetComponent<RoadFallDown>();
        dominoRoad = GetComponent<DominoRoad>();
        rockFall = GetComponent<RockFall>();
        roadShakeDown = GetComponent<RoadShakeDown>();
    }

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        // Because the tween is relative, a reused obstacle would otherwise start its next move
        // from where the last one ended.
        transform.GetChild(1).localPosition = positionBackup;
        if(sideSharkBite != null)
        {
            // Clearing the flag lets the shark bite again on this spawn.
            sideSharkBite.biteStarted = false;
        }
        if(roadFallDown != null)
        {
            roadFallDown.Reset();
        }
        if (dominoRoad != null)
        {
            dominoRoad.Reset();
        }

        if (rockFall != null)
        {
            rockFall.Reset();
        }

        if (roadShakeDown != null)
        {
            roadShakeDown.Reset();
        }
        localY = localTransform.localPosition.y;
        moved = false;
    }

    public bool IsMoved()
    {
        return moved;
    }

	public void Move()
    {
        moved = true;
        // Example: with xOffset -10 and the child at local x 2, the child ends at x -8 after
        // moveTime seconds.
        HOTween.To(transform.GetChild(1), moveTime, new TweenParms()
            .Prop("localPosition", new Vector3(xOffset, yOffset, 0), true)
            .OnComplete(OnMoveComplete)
            );
        if(dominoRoad != null)
        {
            dominoRoad.ShowDomino();
        }
    }

    private void OnMoveComplete()
    {
        if(yOffset != 0)
        {
            // A vertical move plays the up or down sound according to the sign of yOffset. The
            // listed object names stay silent.
            if(yOffset > 0 && gameObject.name != "AS_L_thinN" && gameObject.name != "AGapDown" && gameObject.name != "AGapDownQL" && gameObject.name != "AGapDownQR" && gameObject.name != "ADZJMroadN8.4_8.4_L" && gameObject.name != "ADZJMroadN8.4_8.4_R")
            {
                Player.sharedPlayer().obstacleUpAudio.Play();
            }
            else if (yOffset < 0 && gameObject.name != "AS_L_thinN" && gameObject.name != "AGapDown" && gameObject.name != "AGapDownQL" && gameObject.name != "AGapDownQR" && gameObject.name != "ADZJMroadN8.4_8.4_L" && gameObject.name != "ADZJMroadN8.4_8.4_R")
            {
                Player.sharedPlayer().obstacleDownAudio.Play();
            }
        }
        // A horizontal move also plays the up sound, except for the two listed object names.
        if (xOffset != 0)
        {
            if (gameObject.name != "AT_W_l1" && gameObject.name != "AT_W_r1")
            {
                Player.sharedPlayer().obstacleUpAudio.Play();
            }
        }

        if(roadFallDown != null)
        {
            // A falling road's moved child is hidden once the slide ends; RoadFallDown.Reset shows
            // it again.
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (rockFall != null)
        {
            // The rock effect appears only after the slide has completed.
            rockFall.PlayEffect();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public float GetLocalY()
    {
        return localY;
    }
}
