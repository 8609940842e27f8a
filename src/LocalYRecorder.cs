using UnityEngine;

/// <summary>
/// Stores the spawn-time local height of a pooled object so it can be read later.
/// </summary>
public class LocalYRecorder : PoolObjectBehavior
{

    protected float localY;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public float GetLocalY()
    {
        return localY;
    }

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        localY = localTransform.localPosition.y;

    }
}
