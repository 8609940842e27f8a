/*
 * Per-object holder for a card status and its card id, which defaults to -1.
 */
using UnityEngine;

public class CardStatusHolder : MonoBehaviour {

    public CardStatus status;

    public int thisCardId = -1;

    public void Awake()
    {
    }
}
