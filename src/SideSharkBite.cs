/*
 * Animates a shark beside the road. Awake starts an endless bob on a grandchild. When the second
 * child's local x comes within biteAtDistance of targetX, the bite animation plays. 0.2 s later a
 * sound and a pooled bite particle follow. biteStarted makes the bite happen once per spawn;
 * SideMover's Reset clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SideSharkBite : MonoBehaviour {
    public float targetX;
    private Animator animator;
    public float biteAtDistance = 3;
    /// <summary>
    /// Public so SideMover can rearm the bite when the obstacle is reused.
    /// </summary>
    public bool biteStarted;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();

        // Loops -1 repeats the relative 0.08 up-and-down bob without end, 0.75 s each way.
        Holoville.HOTween.HOTween.To(transform.GetChild(1).GetChild(0).transform, 0.75f, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(0, 0.08f, 0), true)
            .Loops(-1, Holoville.HOTween.LoopType.Yoyo)
            );
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!biteStarted)
        {
            // As SideMover slides the second child, this check eventually passes. With targetX 0
            // and biteAtDistance 3, it fires once x is strictly between -3 and 3.
            if (Mathf.Abs(transform.GetChild(1).localPosition.x - targetX) < biteAtDistance)
            {
                animator.Play("bite");
                biteStarted = true;
                StartCoroutine(showEffect());
            }
        }
    }

    IEnumerator showEffect()
    {
        yield return new WaitForSeconds(0.2f);

        Player.sharedPlayer().sharkBiteAudio.Play();

        GameObject effect = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/sharkBite");
        ParticleHelper.ResetAllParticles(effect);

        effect.transform.parent = transform.GetChild(1);
        effect.transform.localPosition = new Vector3(-0.62f, -0.087f, -0.312f);
        effect.transform.localEulerAngles = new Vector3(0, -180, -16f);
        effect.transform.localScale = new Vector3(0.058f, 0.075f, 0.199f);

        // On the positive x side, the effect is mirrored with a negative x scale and moved and
        // rotated to match.
        if (transform.GetChild(1).transform.localPosition.x > 0)
        {
            effect.transform.localScale = new Vector3(-0.058f, 0.075f, 0.199f);
            effect.transform.localPosition = new Vector3(-0.572f, -0.09f, 0.25f);
            effect.transform.localEulerAngles = new Vector3(0, 0, 18.33f);
        }

        // The particle goes back to the pool after 1 second.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(effect, 1.0f);
    }
}
