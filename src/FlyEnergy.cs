/*
 * Energy pickup. Contact with the player plays a particle and a sound, counts toward the
 * collection stat, adds 0.3 plus a skill bonus to flight energy (capped at 1 by AddFlightEnergy)
 * and deactivates the pickup.
 */
using UnityEngine;

/// <summary>
/// 飞行能量的鱼
/// </summary>
public class FlyEnergy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon") {
				Player.sharedPlayer().GetComponent<ToolParticleActiveManager>().CreateGetFlyEnergyParticle();
				Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_COLLECTION_FLIGTH_ENERGY, 1);
				Player.sharedPlayer().flightStatus.AddFlightEnergy (0.3f + ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyBottleExtraUp());
				Player.sharedPlayer().eatToolAudio.Play();
				gameObject.SetActive(false);
		}
	}
}
