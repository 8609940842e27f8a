/*
 * Keeps the current and previous game mode in PlayerPrefs, so both survive restarts, plus one
 * in-memory flag that does not. The mode constants are distinct bits. Either getter writes UI_MODE
 * for a missing key before reading, so a fresh install reports UI_MODE for both.
 */
using UnityEngine;

public class GameModeService : IGameModeService
{
    public const int UI_MODE = 1;
    public const int NORMAL_MODE = 2;
    public const int CHALLANGE_MODE = 4;
    public const int EVENT_MODE = 8;
    public const int PUSH_MAP_MODE = 16;


    private bool m_lastGameMode;
    public static string GAME_MODE_KEY = "GAME_MODE_KEY";
    public static string LAST_GAME_MODE_KEY = "LAST_GAME_MODE_KEY";

    public int GetCurrentGameMode()
    {
        if (!PlayerPrefs.HasKey(GAME_MODE_KEY))
            PlayerPrefs.SetInt(GAME_MODE_KEY, UI_MODE);

        int gameMode = PlayerPrefs.GetInt(GAME_MODE_KEY);
        return gameMode;
    }

    public void SetCurrentGameMode(int currentGameMode)
    {
        // The old mode is read and saved as the last mode before the new one is written; this
        // order is what lets GetLastGameMode return the mode that was current before this change.
        int currentMode = GetCurrentGameMode();
        SetLastGameMode(currentMode);

        PlayerPrefs.SetInt(GAME_MODE_KEY, currentGameMode);
    }

    public int GetLastGameMode()
    {
        if (!PlayerPrefs.HasKey(LAST_GAME_MODE_KEY))
            PlayerPrefs.SetInt(LAST_GAME_MODE_KEY, UI_MODE);

        int lastGameMode = PlayerPrefs.GetInt(LAST_GAME_MODE_KEY);
        return lastGameMode;
    }

    public void SetLastGameMode(int inGameMode)
    {
        PlayerPrefs.SetInt(LAST_GAME_MODE_KEY, inGameMode);
    }


    public bool GetIsLastGameModeNotSave()
    {
        return m_lastGameMode;
    }

    public void SetIstOpushMap(bool setvalue)
    {
        m_lastGameMode = setvalue;
    }
}
