/*
 * Shakes a road piece up and down and shows an effect once the player comes within effectDistance
 * of it, then hides the effect after 2.8 seconds. Reset rearms it for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class RoadFallDown : MonoBehaviour
{
    /// <summary>
    /// Update sets this to true, so the shake starts only once until Reset clears it.
    /// </summary>
    private bool effectStarted;
    public float effectDistance = 100;
    private GameObject effect;

    void Awake()
    {
        // The effect is the third child. The second child is the road piece that is measured
        // against and shaken.
        effect = transform.GetChild(2).gameObject;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Reset()
    {
        effectStarted = false;
        effect.SetActive(false);
        // Reset also shows the road child again, which SideMover hides when a falling road
        // finishes its move.
        transform.GetChild(1).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.sharedPlayer() != null && !effectStarted && Vector3.Distance(transform.GetChild(1).transform.position, Player.sharedPlayer().transform.position) <= effectDistance)
        {
            // This is a relative yoyo tween of 60 loops at 0.08 s each. It dips the piece by 0.05
            // and back for about 4.8 s in total, longer than the effect stays visible.
            HOTween.To(transform.GetChild(1).GetChild(0).transform, 0.08f, new TweenParms()
                .Prop("localPosition", new Vector3(0, -0.05f, 0), true)
                .Loops(60, LoopType.Yoyo)
                .Ease(EaseType.Linear));
            effectStarted = true;
            effect.SetActive(true);
            StartCoroutine(hideEffect());
        }
    }

    IEnumerator hideEffect()
    {
        yield return new WaitForSeconds(2.8f);
        effect.SetActive(false);
    }
}
