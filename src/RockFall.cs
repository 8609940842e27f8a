using UnityEngine;

/// <summary>
/// Child 2 is the effect, which SideMover turns on once its move is finished.
/// </summary>
public class RockFall : MonoBehaviour {
    private GameObject effect;

	// Use this for initialization
	void Awake () {
        effect = transform.GetChild(2).gameObject;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Used when the piece is reused, so that the effect is hidden again.
    /// </summary>
    public void Reset()
    {
        effect.SetActive(false);
    }

    public void PlayEffect()
    {
        effect.SetActive(true);
    }
}
