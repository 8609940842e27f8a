/*
 * A trigger that reacts when the body named PlayerNoumenon enters. It raises road speed by delta
 * over time seconds with a relative HOTween tween, plays the boost audio, and shows a pooled
 * particle under PlayingUI that is returned after 2 seconds.
 */
using UnityEngine;
using Holoville.HOTween;

public class SpeedUp : MonoBehaviour {

    public float time = 0.25f;
    public float delta = 2.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player player = Player.sharedPlayer();
            // Boosts only at or below 47.5. With the defaults, a speed of 45 rises to 47.5, and a
            // speed of 48 gets nothing.
            if (player.roadFollower.speed <= 47.5)
            {
                HOTween.To(player.roadFollower, time, new TweenParms().Prop("speed", delta, true));
                Player.sharedPlayer().JiasulaAudio.Play();
                GameObject particle_jiasula = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/jiasula");
                GameObject pauseUI = GameObject.Find("PlayingUI");
                particle_jiasula.transform.parent = pauseUI.transform.GetChild(0).GetChild(0);
                particle_jiasula.transform.localScale = Vector3.one;
                particle_jiasula.transform.localPosition = new Vector3(0,0,0);
                particle_jiasula.transform.localRotation = Quaternion.identity;

                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(particle_jiasula,2f);
            }
        }
    }
}
