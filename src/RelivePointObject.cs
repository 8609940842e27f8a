/*
 * Marks a point on a path where the player is put back after death. setBornPosition must run
 * first, since it fills the path, proportion and local position that RelivePlayers reads.
 * RelivePlayers moves the shared player's RoadFollower onto this path at that proportion, then
 * sets the lane and height from the stored local position.
 */
using UnityEngine;

public class RelivePointObject : PathAwareObject {
	public override void setBornPosition(Path _path, float _zProportion, Vector3 _bornLocalPosition){
		path = _path;
		zProportion = _zProportion;
		bornLocalPosition = _bornLocalPosition;
	}

	public void RelivePlayers (){
		RoadFollower mRoadFollower = Player.sharedPlayer().roadFollower;
		Debug.LogError(".............."+mRoadFollower);
		if(mRoadFollower!= null){
			Path nextPath = mRoadFollower.GetNextPathScript();
			if(nextPath != null){
				Debug.Log("next path upon death "+nextPath.transform.position);
			}

			//check the current path is in the corect position -- make sure path had exit the circle until this point
			Path pathAhead = mRoadFollower.pathAhead;
			// When this point's path is already the follower's path ahead, it returns at once and
			// leaves the follower untouched.
			if(this.path == pathAhead){
				Debug.LogError("relive point is too far !!!!!");
				return;
			}
			// When this point lies on the old next path, the current path is appended to pastPaths
			// before RemovePastPaths(true) runs, so that call takes it in too.
			if (nextPath == path) {
				mRoadFollower.pastPaths.AddLast (mRoadFollower.pathScript);	
			}
			mRoadFollower.RemovePastPaths(true);
			mRoadFollower.Reset(false);
			mRoadFollower.enabled = activeAtStart;
			mRoadFollower.setPath(path);
			mRoadFollower.setCurrentProportion(zProportion);

			// After the reset, the next path becomes the old path ahead when the relive point lies
			// on the old next path; otherwise the old next path is kept.
			if (nextPath == path) {
                Debug.LogError("pathAhead.name" + pathAhead.name);
				mRoadFollower.SetNextPathScript (pathAhead);
			} else {//this is a path behind player
				mRoadFollower.SetNextPathScript (nextPath);
			}

			//check the relive point is set at a correct position
			if(nextPath!= null && Vector3.Distance(mRoadFollower.pathScript.transform.position,nextPath.transform.position)> 120){
				// When the old next path is more than 120 units from the new current path, the
				// player is paused and control is turned off.
				Debug.LogError("path not in corectpostion");
				Player.sharedPlayer().isPause = true;
				Player.sharedPlayer().isControl = false;
			}

            //cacluate player pos according to bornLocalPosition
            if (bornLocalPosition.x < -1) {
                // The lane comes from bornLocalPosition.x: below -1 is left, above 1 is right, and
                // anything from -1 to 1 inclusive is middle. For example, x = -1.5 gives left and
                // x = 1 gives middle.
                Player.sharedPlayer().putOnLeft();
            } else if (bornLocalPosition.x > 1) {
                Player.sharedPlayer().putOnRight();
            } else
            {
                Player.sharedPlayer().setToMiddle();
            }

            // Only the local y comes from bornLocalPosition; the player's current local x and z
            // are kept.
            Player.sharedPlayer().transform.localPosition = new Vector3(Player.sharedPlayer().transform.localPosition.x, bornLocalPosition.y, Player.sharedPlayer().transform.localPosition.z);
            Debug.LogError(".............." + Player.sharedPlayer().transform.localPosition);
            Debug.LogError(".............." + Player.sharedPlayer().transform.parent.position);

		}
	}
}
