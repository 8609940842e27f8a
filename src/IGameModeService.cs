/*
 * Contract holding the current and last game mode as ints, plus related flags.
 */
using UnityEngine;



public interface IGameModeService{

	int GetCurrentGameMode();
	void SetCurrentGameMode(int currentMode);
	int GetLastGameMode();
    void SetLastGameMode(int inGameMode);

    bool GetIsLastGameModeNotSave();

    void SetIstOpushMap(bool setvalue);
}
