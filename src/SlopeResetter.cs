/*
 * Pooled slope parent: on Reset it clears the entered flag and records the spawn local y.
 */
using UnityEngine;

public class SlopeResetter : LocalYRecorder
{
    public bool hasEntered;
    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        hasEntered = false;
        localY = localTransform.localPosition.y;
    }
}
