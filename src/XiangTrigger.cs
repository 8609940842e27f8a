using UnityEngine;

public class XiangTrigger : MonoBehaviour {

	public string xiangLevelName;

	void Start () {
		
	}

	void Update () {
		
	}

	/// <summary>
	/// On player entry, the Path on the parent's first child is corrected and stored on the player
	/// with the level name. On exit, hasSwitchedToXiang is cleared.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		if(other.gameObject.name == "PlayerNoumenon")
		{
			transform.parent.GetChild(0).GetComponent<Path>().CorrectPath();
			Player player = Player.sharedPlayer();
			player.xiangLevelName = xiangLevelName;
			player.xiangPath = transform.parent.GetChild(0).GetComponent<Path>();
		}
	}
	void OnTriggerExit(Collider other) {
		
		if(other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().hasSwitchedToXiang = false;
		}
	}
}
