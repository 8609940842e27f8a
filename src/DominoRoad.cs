using UnityEngine;

/// <summary>
/// The falling-domino pieces (child 2) of a side-moving road: hidden while the road rests, shown
/// when SideMover moves it.
/// </summary>
public class DominoRoad : MonoBehaviour
{
    private GameObject domino;

    void Awake()
    {
        domino = transform.GetChild(2).gameObject;
    }

    public void Reset()
    {
        domino.SetActive(false);
    }

    public void ShowDomino()
    {
        domino.SetActive(true);
    }
}
