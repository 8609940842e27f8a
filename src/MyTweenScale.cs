/*
 * Plays a chain of linear localScale tweens each time the object is enabled, one step per myScale
 * entry, and kills the chain on disable.
 */
using Holoville.HOTween;
using UnityEngine;

public class MyTweenScale : MonoBehaviour
{
    private Sequence myTweens;

    public Vector3[] myScale;
    public float[] time;
    // Use this for initialization
    private void Start()
    {
    }

    private void OnEnable()
    {
        myTweens = new Sequence();
        for (var i = 0; i < myScale.Length; i++)
        {
            // time needs at least myScale.Length entries.
            myTweens.Append(HOTween.To(transform, time[i],
                new TweenParms().Prop("localScale", myScale[i], false).Ease(EaseType.Linear)));
        }
        myTweens.Play();
    }

    private void OnDisable()
    {
        myTweens.Kill();
    }
}
