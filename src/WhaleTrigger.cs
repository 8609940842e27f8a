using UnityEngine;

/// <summary>
/// 鲸鱼转动开启
/// </summary>
public class WhaleTrigger : MonoBehaviour
{
		public GameObject whale;
		private Player playerScript;
		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnTriggerEnter (Collider other)
		{
				if(other.gameObject.name.Equals("PlayerNoumenon")){
						Debug.Log ("wahle");
						playerScript = Player.sharedPlayer();
						playerScript.WhaleStart();
						// The trigger destroys itself after firing, so WhaleStart runs at most
						// once per trigger instance.
						Destroy(transform.gameObject);
				}
		}
}
