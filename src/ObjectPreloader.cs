/*
 * Warms up the scene a few frames after it starts. Update launches a single coroutine that draws
 * objects from the default ObjectPool and hands them back. The coroutine also switches on the
 * children of named scene objects, enables the first road's bootstrap and finally posts the
 * game-init-complete notification. Almost every step is followed by yield return null, so the work
 * is spread over many frames instead of stalling one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPreloader : MonoBehaviour {

    /// <summary>
    /// Makes Update start the coroutine only once.
    /// </summary>
    bool started = false;
    /// <summary>
    /// Holds the objects taken by PreloadGroup until ReturnPreloadedObjs hands them back and
    /// empties the list.
    /// </summary>
    IList<GameObject> preloadObjs = new List<GameObject>();

    /// <summary>
    /// Expects PlayingUIPanel, Momo, road-vvv and ResultControl to exist in the scene;
    /// GameObject.Find returns null for a missing one, and the coroutine then stops with an
    /// exception before the notification is posted.
    /// </summary>
    IEnumerator PreloadObjects() {
        // Clean unused asset
        Resources.UnloadUnusedAssets();
        yield return null;

        // create pool for 40 coins
        int initialCoinCount = 40;
        IList<GameObject> coins = new List<GameObject>();
        // All 40 coins are taken before any is returned, so no coin handed back here can be handed
        // out again within the same loop.
        for (int i = 0; i < initialCoinCount; i++)
        {
            GameObject coin = ObjectPool.DefaultObjectPool.GetObjectFromPool("Coin");
            coins.Add(coin);
        }
        yield return null;
        for (int i = 0; i < initialCoinCount; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(coins[i]);
        }
        yield return null;

        // activate playing game UI
        GameObject playingUI = GameObject.Find("PlayingUIPanel");
        // Children are activated one per frame, so a panel with 6 children takes 6 frames.
        for (int i = 0; i < playingUI.transform.childCount; i++)
        {
            playingUI.transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }

        // place the startpoint of the sea
        GameObject seaStart = ObjectPool.DefaultObjectPool.GetObjectFromPool("road-sea-start");
        // Parks the sea start at (4000, 4000, 0) and names it after the pool key it was requested
        // by.
        seaStart.transform.position = new Vector3(4000.0f, 4000.0f, 0.0f);
        seaStart.name = "road-sea-start";
        yield return null;

        // load prefab
        GameObject momo = GameObject.Find("Momo");
        for (int i = 0; i < momo.transform.childCount; i++)
        {
            momo.transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }
        // Called only after every child of Momo has been activated.
        Player.sharedPlayer().Init();
        yield return null;
        // Looked up here but used only near the end, when its FirstRoadBootstrap is enabled.
        GameObject roadStart = GameObject.Find("road-vvv");
        yield return null;
        // cave
        Preload("road-cave"); yield return null;
        Preload("road-cave-start"); yield return null;
        Preload("road-cave-end-short"); yield return null;

        // dead end
        Preload("road-to-alley-left"); yield return null;
        Preload("road-to-alley-right"); yield return null;

        // xiang
        Preload("road-xiang-left"); yield return null;
        Preload("road-xiang-right"); yield return null;
        Preload("road-xiang-exit-left"); yield return null;
        Preload("road-xiang-right-haigu"); yield return null;
        Preload("road-xiang-exit-right-haigu"); yield return null;

        // curve
        Preload("road-curve-left-long"); yield return null;
        Preload("road-curve-right-long"); yield return null;

        // split
        Preload("road-split"); yield return null;

        // kaikuodongxue
        Preload("road-kaikuodongxue"); yield return null;
        Preload("road-kaikuodongxue-h1"); yield return null;
        Preload("road-kaikuodongxue-exit"); yield return null;
        Preload("road-kaikuodongxue-exit-l1"); yield return null;

        // skill
        Preload("jinengfadong 1"); yield return null;
        Preload("SkillFireExpUp"); yield return null;

        // follower and etc
        GameObject seaFollowerTrigger = momo.transform.GetChild(3).gameObject;
        for (int i = 0; i < seaFollowerTrigger.transform.childCount; i++)
        {
            seaFollowerTrigger.transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }
        GameObject roadFollowerTrigger = momo.transform.GetChild(4).gameObject;
        for (int i = 0; i < roadFollowerTrigger.transform.childCount; i++)
        {
            roadFollowerTrigger.transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }

        // load the first road
        roadStart.GetComponent<FirstRoadBootstrap>().enabled = true;
        yield return null;
        GameObject resultControl = GameObject.Find("ResultControl");
        // Moves the result control 10000 units along local x before its page is activated.
        resultControl.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);

        // load player result page
        Transform resultPage = resultControl.transform.GetChild(0);
        // Each child of the result page is activated one per frame, and then the page itself is
        // deactivated; the children keep their own active flags set.
        for (int i = 0; i < resultPage.childCount; i++)
        {
            resultPage.transform.GetChild(i).gameObject.SetActive(true);
            yield return null;
        }
        resultControl.transform.GetChild(0).gameObject.SetActive(false);

        //prelaod coin effect
        GameObject coinEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("coinEffect");
        // Plays the particle system on the effect's first child once, then returns the effect to
        // the pool.
        ParticleSystem effect1 = coinEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
        effect1.Play();
        ObjectPool.DefaultObjectPool.returnObjectToPool(coinEffect);
        // Posted only after every step above has run.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
    }
    

    /// <summary>
    /// Takes one pooled copy of each child of the named group, skipping children tagged composite,
    /// and keeps it in preloadObjs under this transform; a missing group is only logged.
    /// </summary>
    void PreloadGroup(string groupName) {
        GameObject group = GameObject.Find(groupName);
        if (group != null) {
            for (int i = 0; i < group.transform.childCount; i++) {
                if (group.transform.GetChild(i).gameObject.tag != "composite") {
                    this.preloadObjs.Add(ObjectPool.DefaultObjectPool.GetObjectFromPool(group.transform.GetChild(i).gameObject.name, transform, transform));
                }
            }
        } else {
            Debug.LogError("group " + groupName + " is null");
        }
    }

    /// <summary>
    /// Takes an object from the pool under this transform and returns it straight away; a null
    /// result is only logged.
    /// </summary>
    void Preload(string objectName) {
        GameObject obj = ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName, transform, transform);
        if (obj == null) {
            Debug.Log("failed to preload " + objectName);
        }
        ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
    }

	void Update () {
        // Waits until the frame count passes 5, then starts the coroutine exactly once.
        if (Time.frameCount > 5 && !started) {
            started = true;
            StartCoroutine(PreloadObjects());
        }
    }

    void ReturnPreloadedObjs() {
        foreach (GameObject obj in preloadObjs) {
            ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
        }
        preloadObjs.Clear();
    }
}
