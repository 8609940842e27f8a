using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Knocks an obstacle hit by the enlarged runner off the road: its colliders stop touching the
/// runner and it flies up and ahead; after a second it bursts and is hidden until the obstacle
/// manager hands it back to the pool.
/// </summary>
public class ObstacleFlyaway : MonoBehaviour
{
    public void Flyaway(GameObject obstacle)
    {
        Player.sharedPlayer().obstacleFlyawayAudio.Play();
        Collider[] colliders = obstacle.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = false;
        }
        Transform road = Player.sharedPlayer().transform.parent;
        HOTween.To(obstacle.transform, 1f, new TweenParms()
            .Prop("position", road.up * 20f + road.forward * 30f, true)
            .OnComplete(Burst, obstacle, colliders));
    }

    /// <summary>
    /// The colliders are turned back on for the obstacle's next use from the pool.
    /// </summary>
    void Burst(TweenEvent e)
    {
        Player.sharedPlayer().obstacleFlyawayBoomAudio.Play();
        ((GameObject)e.parms[0]).SetActive(false);
        foreach (Collider c in (Collider[])e.parms[1])
        {
            c.enabled = true;
        }
    }
}
