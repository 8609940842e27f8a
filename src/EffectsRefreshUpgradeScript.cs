/*
 * Registers for eight notifications that show or clear effects under four fixed children. Children
 * 0, 1 and 2 are slots that hold one particle instance each, loaded from the 0First, 1Then and
 * 2Finally prefabs. Each show method empties its slot and spawns a fresh instance, and each hide
 * method only empties it. Child 3 is an overlay whose image fades in and out, and it sets the
 * shared MyButton.isFreeze flag while shown. The child order in the scene must match these
 * indices.
 */
using UnityEngine;
using Holoville.HOTween;

public class EffectsRefreshUpgradeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FIRST_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_THEN_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_FINALLY_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_UPGRADE_ANIMATION_HIDE);
    }

    /// <summary>
    /// Destroy only removes the object at the end of the frame, so DetachChildren is also needed to
    /// empty the slot at once. Otherwise the old effect would still be child 0 when the new one is
    /// parented. Only the first child is destroyed; any others are detached to the scene root and
    /// kept.
    /// </summary>
    public void EffectsRefreshUpgradeFirst()
    {
        if (transform.GetChild(0).childCount != 0)
        {
            Destroy(transform.GetChild(0).GetChild(0).gameObject);
        }
        
        transform.GetChild(0).DetachChildren();
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/0First"));
        // After parenting, the local position and scale are reset so the effect sits at the slot's
        // origin at unit scale, wherever Instantiate placed it.
        texiao.transform.parent = transform.GetChild(0);
        texiao.transform.localPosition = Vector3.zero;
        texiao.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Empties slot 0 in the same two steps as the show method but spawns nothing.
    /// </summary>
    public void EffectsRefreshUpgradeFirstHide()
    {
        if (transform.GetChild(0).childCount != 0)
        {
            Destroy(transform.GetChild(0).GetChild(0).gameObject);
        }
        transform.GetChild(0).DetachChildren();
    }

    /// <summary>
    /// Same steps as EffectsRefreshUpgradeFirst, applied to the second child with the 1Then prefab.
    /// </summary>
    public void EffectsRefreshUpgradeThen()
    {
        if (transform.GetChild(1).childCount != 0)
        {
            Destroy(transform.GetChild(1).GetChild(0).gameObject);
        }
        transform.GetChild(1).DetachChildren();
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/1Then"));
        texiao.transform.parent = transform.GetChild(1);
        texiao.transform.localPosition = Vector3.zero;
        texiao.transform.localScale = Vector3.one;
    }
    public void EffectsRefreshUpgradeThenHide()
    {
        if (transform.GetChild(1).childCount != 0)
        {
            Destroy(transform.GetChild(1).GetChild(0).gameObject);
        }
        transform.GetChild(1).DetachChildren();
    }
    /// <summary>
    /// Same steps again on the third child with the 2Finally prefab.
    /// </summary>
    public void EffectsRefreshUpgradeFinally()
    {
        if (transform.GetChild(2).childCount != 0)
        {
            Destroy(transform.GetChild(2).GetChild(0).gameObject);
        }
        transform.GetChild(2).DetachChildren();
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/2Finally"));
        texiao.transform.parent = transform.GetChild(2);
        texiao.transform.localPosition = Vector3.zero;
        texiao.transform.localScale = Vector3.one;
    }
    public void EffectsRefreshUpgradeFinallyHide()
    {
        if (transform.GetChild(2).childCount != 0)
        {
            Destroy(transform.GetChild(2).GetChild(0).gameObject);
        }
        transform.GetChild(2).DetachChildren();
    }
    /// <summary>
    /// isFreeze is set on every call, including the call that switches the overlay off, and only
    /// EffectRefreshUpgradeAnimationHide clears it. When the overlay is hidden it is switched on
    /// and its image fades. Otherwise it is switched off.
    /// </summary>
    public void EffectRefreshUpgradeAnimation()
    {
        MyButton.isFreeze = true;
        if (!transform.GetChild(3).gameObject.activeSelf)
        {
            transform.GetChild(3).gameObject.SetActive(true);
            // The image is the first child of the node named dangban, inside the overlay's first
            // child.
            transform.GetChild(3).GetChild(0).FindChild("dangban").GetChild(0).gameObject.SetActive(true);
            UITexture dangban = (transform.GetChild(3).GetChild(0).FindChild("dangban").GetChild(0).gameObject).GetComponent<UITexture>();
            Sequence seq = new Sequence();
            // The middle tween keeps alpha at 1, so it acts as a one second hold. The full fade
            // takes 0.2 + 1 + 0.15 = 1.35 seconds.
            seq.Append(HOTween.To(dangban, 0.2f, "alpha", 1, false, EaseType.Linear, 0f));
            seq.Append(HOTween.To(dangban, 1f, "alpha", 1, false, EaseType.Linear, 0f));
            seq.Append(HOTween.To(dangban, 0.15f, "alpha", 0, false, EaseType.Linear, 0f));
            seq.Play();
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Clears the freeze flag and hides the overlay whether or not the fade has finished.
    /// </summary>
    public void EffectRefreshUpgradeAnimationHide()
    {
        MyButton.isFreeze = false;
        transform.GetChild(3).gameObject.SetActive(false);
    }
}
