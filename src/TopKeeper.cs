/*
 * A trigger on an obstacle's top that tells the player when it lands on that surface and when it
 * leaves. When the body named PlayerNoumenon enters, it adds its own local y to a height from a
 * LocalYRecorder or SideMover in its parents. It then passes that height, its root object and
 * itself to fallOnTop; on exit it calls exitTop. The static dict, shared by every instance, holds
 * the keepers the player is inside. An entry that is already present logs an error and sets the
 * player paused.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class TopKeeper : MonoBehaviour {
    LocalYRecorder localYRecorder;
    SideMover sideMover;
    ObstacleFlyaway flyway;
    public static Dictionary<GameObject, Vector3> dict = new Dictionary<GameObject, Vector3>();
	// Use this for initialization
	void Start () {
        // SideMover is looked up only when there is no LocalYRecorder, so one of the two must
        // exist for entry to work.
        localYRecorder = GetComponentInParent<LocalYRecorder>();
        flyway = Player.sharedPlayer().GetComponent<ObstacleFlyaway>();
        if (localYRecorder == null)
        {
            sideMover = GetComponentInParent<SideMover>();
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            //debug log added to check the double block on top
            if(dict.ContainsKey(this.gameObject))
            {
                Debug.LogError("top keeper enter exit trigger error! " + Player.sharedPlayer().transform.position + " last top box pos: " + dict[this.gameObject]);
                Player.sharedPlayer().isPause = true;
            }
            dict[this.gameObject] = transform.position;

            // Example: a recorder height of 1.5 and a local y of 2 give 3.5.
            float localY;
            if (localYRecorder != null)
            {
                 localY = localYRecorder.GetLocalY();
            }
            else
            {
                 localY = sideMover.GetLocalY();
            }
            
            Transform p = this.transform;
            while (p.parent != null)
            {
                p = p.transform.parent;
            }
            Player.sharedPlayer().fallOnTop(localY + this.transform.localPosition.y, p.gameObject,this.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            dict.Remove(this.gameObject);
            Transform p = this.transform;
            while (p.parent != null)
            {
                p = p.transform.parent;
            }

            Player.sharedPlayer().exitTop(p.gameObject,this.gameObject);
        }
    }    
}
