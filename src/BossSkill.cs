/*
 * Acts as a pooled boss projectile. When the player object enters it in boss mode, it moves to the
 * boss's first child, turns on its bullet effect and eases back to where it was over 0.5 s. On
 * arrival it turns on a second effect child if there is one. Reset turns both effects off for
 * reuse.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class BossSkill : PoolObjectBehavior {

	// Use this for initialization
	void Start () {        
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {       
    }   

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon" && Player.sharedPlayer().GetIsBossMod())
        {
            Vector3 originalPos = transform.position;
            // The original position is saved first so the tween can return to it. The boss is
            // looked up as the "Boss" child of the player's parent.
            transform.position = Player.sharedPlayer().transform.parent.FindChild("Boss").GetChild(0).position;
            transform.GetChild(0).gameObject.SetActive(true);//开始释放子弹特效
            HOTween.To(transform, 0.5f, new TweenParms().Prop("position", originalPos).Ease(EaseType.EaseInQuart).OnComplete(Smoke));
        }        
    }

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        transform.GetChild(0).gameObject.SetActive(false);
        // The second effect child is optional, so both Reset and Smoke check childCount before
        // touching it.
        if (transform.childCount > 1)
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        
    }

    void Smoke()
    {
        if (transform.childCount > 1)
        {
            transform.GetChild(1).gameObject.SetActive(true);//播放爆炸特效     
        }
    }
}
