/*
 * Clicking hides this object's parent and activates StaminaMain in its place.
 */
using UnityEngine;

public class MarketStamina : MonoBehaviour
{

	public GameObject StaminaMain;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void Show ()
	{
		StaminaMain.SetActive (true);
		transform.parent.gameObject.SetActive (false);
	}

	void OnClick ()
	{
		Show ();
	}
}
