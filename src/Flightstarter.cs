/*
 * Pickup that starts a flight. Success mode and a dead player are ignored. The first flight can
 * switch on guide 45. The pickup then posts the flight-start notification, hides itself, plays the
 * voice clip and records the player's y for landing.
 */
using UnityEngine;
/// <summary>
/// 飞行系统的人，在场景中兔子要吃这个小人
/// </summary>
public class Flightstarter : PoolObjectBehavior
{
	void OnTriggerEnter(Collider other) {

		if (other.gameObject.name == "PlayerNoumenon") {

            if (Player.sharedPlayer().isSuccessMode || !Player.sharedPlayer().alive) {
                return;
            }

			// Guide 45 starts only on a first flight, with no guide active (index -1), and only
			// once.
			if(ServiceFactory.SharedFactory.GetGuideService().GetIsFirstFly() 
					&& ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1
					&& ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(45)) {
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(45);
                    ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(45);
                    ServiceFactory.SharedFactory.GetGuideService().SetIsFirstFly(true);
		        Debug.Log("<color=teal>FristFly</color> ");
		    }

			Player.sharedPlayer().SetISneedPuaseDodgeFligth(true); 
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.STATUS_FLIGHT_STATRTER);
			gameObject.SetActive(false);
			
			//　播放语音　
			Player.sharedPlayer().goToFlyAudio.Play();
			
			// Recorded after the notification is posted. FlightStatus reads this value only on
			// landing.
			FlightStatus.lastFlightStarterY = Player.sharedPlayer().transform.localPosition.y;
		}
	}
	
	/// <summary>
	/// When this pooled object is reused while any guide is active (index not -1), it stays hidden.
	/// </summary>
	public override void Reset(Transform bornTransform, Transform localTransform)
	{
		if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1) {
			gameObject.SetActive(false);
		}
	}
}
