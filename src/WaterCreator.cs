/*
 * Places water ahead of this trigger when an object named Momo enters it. The first contact spawns
 * the Water resource, and later contacts reuse it until the counter wraps. From the first contact,
 * unpaused time is counted, and at 5.5 s the parent object is destroyed.
 */
using UnityEngine;

/// <summary>
/// 塔防区域的水
/// </summary>
public class WaterCreator : MonoBehaviour
{
		public  GameObject water;
		private float existLife = 0.0f;
		private bool existStart = false;
		private NotificationCenter pauseCenter;
		private bool paues = false;
		/// <summary>
		/// Starting at 5 makes the first contact spawn water. Contacts 2 to 6 then count up from 0
		/// to 5 while reusing the same water, and contact 7 spawns a new one.
		/// </summary>
		private int index = 5;

		// Use this for initialization
		void Start ()
		{
				pauseCenter = NotificationCenter.DefaultCenter;
				pauseCenter.AddObserver(this, "PauseGame");
				pauseCenter.AddObserver(this, "ReturnGame");
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (existStart && !paues) {
						existLife += Time.deltaTime;

						if (existLife >= 5.5f) {
								Debug.Log ("Destroy！");
								existLife = 0.0f;
								Destroy (transform.parent.gameObject);
						}
				}
		}

		void OnTriggerEnter (Collider other)
		{

		    if(other.gameObject.name.Equals ("Momo")){
				existStart = true;
						Debug.Log ("start creat");
						if (index != 5) {
								index++;
						} else if (index == 5) {
								water = Instantiate (Resources.Load ("Water")) as GameObject;
								index = 0;
						}
						// The water is set to y 9.5 and 20 units ahead in z.
						water.transform.position = new Vector3 (transform.position.x, 9.5f, (transform.position.z + 20f));
				}
		}

		private void ReturnGame ()
		{
				paues = false;
		}

		private void PauseGame ()
		{
				paues = true;
		}
}
