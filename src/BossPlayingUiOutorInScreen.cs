/*
 * Shows and hides groups of in-game HUD objects in response to the notifications registered in
 * Start. Every object is found by a fixed sibling index, so reordering the children under this
 * transform changes what each method toggles. In challenge mode the score, coin and
 * beishouController group is left alone, and the challenge playing UI changes only in challenge
 * mode. The into-screen and out-of-screen pair also depends on the player's pause-dodge status.
 */
using UnityEngine;

public class BossPlayingUiOutorInScreen : MonoBehaviour {

    private GameObject scoreAnchor;
    private GameObject coinAnchor;
    private GameObject beishouController;
    private GameObject mainTaskPanel;
    private GameObject mianTaskPanelNormal;
    private GameObject EventMileStoneFinishl;
    private GameObject eventTarget;
    private GameObject pushMapTsakPanel;
    private GameObject pausePanel;
    private GameObject challengePlayingUi;
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_OUTOF_SCREEN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_INTO_SCREEN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_OUTOF_TOPLEFT_SCREEN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_INTO_TOPLEFT_SCREEN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_ICON_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_ICON_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_SCORE_PANEL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_SCORE_PANEL_HIDE);
        

        // Children 1, 3 and 4 form the score group, 11 to 15 plus 0 form the top-left group, and
        // 10 is the challenge UI. Children 2 and 5 to 9 are not referenced here. The fields stay
        // null until Start runs.
        scoreAnchor = transform.GetChild(1).gameObject;
        coinAnchor = transform.GetChild(3).gameObject;
        beishouController = transform.GetChild(4).gameObject;
        mainTaskPanel = transform.GetChild(11).gameObject;
        mianTaskPanelNormal = transform.GetChild(12).gameObject;
        EventMileStoneFinishl = transform.GetChild(13).gameObject;
        eventTarget = transform.GetChild(14).gameObject;
        pushMapTsakPanel = transform.GetChild(15).gameObject;
        pausePanel = transform.GetChild(0).gameObject;
        challengePlayingUi = transform.GetChild(10).gameObject;
    }
    /// <summary>
    /// Only pausePanel changes here. The same object is in the top-left group, so a top-left hide
    /// also hides the pause icon.
    /// </summary>
    public void PauseIconShow()
    {
        pausePanel.SetActive(true);
    }
    public void PauseIconHide()
    {
        pausePanel.SetActive(false);
    }
    public void InGameScorePanelShow()
    {
        // In challenge mode both score show and hide do nothing, so the three score objects keep
        // their current state.
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.CHALLANGE_MODE)
        {
            scoreAnchor.SetActive(true);
            coinAnchor.SetActive(true);
            beishouController.SetActive(true);
        }
        
    }
    public void InGameScorePanelHide()
    {
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.CHALLANGE_MODE)
        {
            scoreAnchor.SetActive(false);
            coinAnchor.SetActive(false);
            beishouController.SetActive(false);
        }
        
    }

    /// <summary>
    /// Shows the group only when the player is not in pause-dodge status. InGameUiOutOfScreen hides
    /// it only when the player is in that status, so each call does nothing in the opposite state.
    /// </summary>
    public void InGameUiIntoScreen()
    {
        if (!Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.CHALLANGE_MODE)
        {

            scoreAnchor.SetActive(true);
            coinAnchor.SetActive(true);
            beishouController.SetActive(true);
        }


    }

    public void InGameUiOutOfScreen()
    {
        if (Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.CHALLANGE_MODE)
        {

            scoreAnchor.SetActive(false);
            coinAnchor.SetActive(false);
            beishouController.SetActive(false);
            
        }
    }

    /// <summary>
    /// All five top-left panels and the pause panel are restored in every mode. The challenge UI is
    /// shown only in challenge mode.
    /// </summary>
    private void InGameUiIntoTopletfScreen()
    {       
        mainTaskPanel.SetActive(true);        
        mianTaskPanelNormal.SetActive(true);
        EventMileStoneFinishl.SetActive(true);
        eventTarget.SetActive(true);
        pushMapTsakPanel.SetActive(true);
        pausePanel.SetActive(true);
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            challengePlayingUi.SetActive(true);
        }
        
    }

    /// <summary>
    /// Mirrors InGameUiIntoTopletfScreen: the same six objects are hidden, and the challenge UI is
    /// hidden only in challenge mode.
    /// </summary>
    private void InGameUiOutOfTopleftScreen()
    {
        mainTaskPanel.SetActive(false);
        mianTaskPanelNormal.SetActive(false);
        EventMileStoneFinishl.SetActive(false);
        eventTarget.SetActive(false);
        pushMapTsakPanel.SetActive(false);
        pausePanel.SetActive(false);
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            challengePlayingUi.SetActive(false);
        }
        
    }
}
