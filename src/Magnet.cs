/*
 * Moves a coin toward the player's MagnetTrigger once Suck has been called, which MagnetTrigger
 * does when a Coin enters its collider.
 */
using UnityEngine;
public class Magnet : MonoBehaviour
{
    public bool isSuck = false;
    bool isFar = false;
    GameObject magnet;
    public void Reset()
    {
        isSuck = false;
        isFar = false;
    }
    void Update()
    {
        if (isSuck)
        {
            if (magnet == null)
            {
                // Found lazily and cached; Reset clears the flags but keeps this reference.
                magnet = Player.sharedPlayer().gameObject.transform.FindChild("MagnetTrigger").gameObject;
            }
            float speed = Player.sharedPlayer().roadFollower.speed / 25;
            if (!isFar)
            {
                // The per-frame pull fraction grows as the coin nears. At distance 10, s = 0.25
                // and extra = 0.75; at 40 or more, extra is 0 and the coin does not move.
                float s = Vector3.Distance(transform.position, magnet.transform.position) / 40;
                if (s > 1)
                {
                    s = 1;
                }
                float extra = 1 - s;

                Vector3 localPos = Player.sharedPlayer().transform.parent.InverseTransformPoint(transform.position);
                // Once the coin falls behind the player's parent on local z, it latches isFar and
                // is pulled at the fixed rate 25 * speed from then on.
                if (localPos.z < -1)
                {
                    isFar = true;
                }
                else
                {
                    float droop2 = Player.dt * extra * 15 * speed;
                    transform.position = new Vector3(transform.position.x + (magnet.transform.position.x - transform.position.x) * droop2,
                        transform.position.y + (magnet.transform.position.y - transform.position.y) * droop2, 
                        transform.position.z + (magnet.transform.position.z - transform.position.z) * droop2);
                }
            }
            else
            {
                float droop2 = Player.dt * 25 * speed;
                transform.position = new Vector3(transform.position.x + (magnet.transform.position.x - transform.position.x) * droop2,
                    transform.position.y + (magnet.transform.position.y - transform.position.y) * droop2,
                    transform.position.z + (magnet.transform.position.z - transform.position.z) * droop2);
            }
        }
    }
    public void Suck()
    {
        isSuck = true;
    }
}
