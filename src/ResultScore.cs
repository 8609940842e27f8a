/*
 * Counts the result label up from 0 to the player's score, adding a fixed per-frame step sized to
 * finish in about calculateTime seconds at 30 frames per second.
 */
using UnityEngine;

public class ResultScore : MonoBehaviour
{
    private float calculateTime = 4;     //计算分数所用的总时间
    private int multiple = 7;           //倍数秒数
    float velocityScore;                //实际当前帧的总分数度

    Player playerScript;

    public UILabel label;
    private int total;
    private int destance;

    private float dt;

    // Use this for initialization
    void Start()
    {
        playerScript = Player.sharedPlayer();
        
        label = gameObject.GetComponent<UILabel>();
        
        destance = (int)playerScript.score;
        
        total = 0;
    
        dt = 1.0f/30;
    
        // Per-frame step, e.g. score 1200 gives 1200 / 4 / 30 = 10, so 120 frames.
        velocityScore = (destance * 1.0f / calculateTime) * 1 * dt;
        
        Debug.Log(destance + "   " + velocityScore + "   " + calculateTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (total < destance)
        {
            // Step is at least 1 so small scores still advance, and it is capped at the final
            // score.
            total = Mathf.Min(destance, total + Mathf.Max(1, (int)velocityScore));
        }

        label.text = "得分:" + total;
    }
}
