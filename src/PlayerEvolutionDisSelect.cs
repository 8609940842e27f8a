/*
 * On click, deselects the evolution material card: it resets the big evolution card with id -1,
 * clears the shared selection, hides the ancestor five levels up and restarts the start effect.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerEvolutionDisSelect : MonoBehaviour
{

	void Start ()
    {
      
	}
	

	void Update () 
    {
	    
	}

    void Clicked()
    {   
        // Int32.Parse throws unless the parent's name is a number.
        int cardId = System.Int32.Parse(transform.parent.name);
        Hashtable card = new Hashtable();
        card.Add("cardID", -1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_EVOLUTION_BIG_CARD, card);
        GeneralControler.selectCards.Clear();
        transform.parent.parent.parent.parent.parent.gameObject.SetActive(false);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REFRESH_START_EFFECT);
    }
}
