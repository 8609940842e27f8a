/*
 * Keeps a four-slot team lineup of card ids and per-slot unlock flags in PlayerPrefs. The lineup
 * is stored as one comma-separated string. Every read goes through GetTeamLineup, which parses
 * that string into the shared lineup field, and every change is written back through
 * SetTeamLineup, which re-reads it and reports task KPIs. Most public methods first refresh the
 * field from storage and then read or edit it. The score multiplier sums per-card values from the
 * game data service and scales them by event bonuses in event mode.
 */
using System;
using PreviewLabs;

public class LineUpService : ILineUpService {

	public static string IS_CARD_SLOT_LOCK = "IS_CARD_SLOT_LOCK";

	private static string TEAM_LINE_UP = "TEAM_LINE_UP";
	/// <summary>
	/// Working copy of the four slots, where -1 marks an empty slot. These defaults are what gets
	/// stored on the first read when the guide index is not 0. GetTeamLineup and GetLineUp return
	/// this same array, not a copy.
	/// </summary>
	private int[] lineup = new int[]{1,-1,-1,-1};

	public int[] GetLineUp(){
		int[] tempLineup = GetTeamLineup();
		return tempLineup;
	}

	/// <summary>
	/// Writes the ids in a form such as "2,0,1,-1" and then re-reads them, which also refreshes the
	/// lineup field. The KPI reports for slots 1 and 2 fire on every call where those slots are
	/// occupied, not only when they change.
	/// </summary>
	public void SetTeamLineup(int one,int tow,int three,int four=-1){
		string value = one + "," + tow + "," + three + "," + four ;
		PlayerPrefs.SetString(TEAM_LINE_UP,value,true);
		int[] teamLineup = GetTeamLineup();
		if(teamLineup[1] != -1){
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PUT_ON_PLAYER_TWO,1);
		}
		if(teamLineup[2] != -1){
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PUT_ON_PLAYER_THREE,1);
		}
	}

	/// <summary>
	/// When nothing is stored yet, SetTeamLineup stores a value first, so its nested GetTeamLineup
	/// call finds the key and parses it. That parse fills the field that is returned here. At guide
	/// index 0 the first stored lineup is 2,0,1,-1.
	/// </summary>
	private int[] GetTeamLineup(){
		if(!PlayerPrefs.HasKey(TEAM_LINE_UP)){
			if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()==0){
				SetTeamLineup(2,0,1,-1);
			}else{
				SetTeamLineup(lineup[0],lineup[1],lineup[2],lineup[3]);
			}
		}else{
			string value = PlayerPrefs.GetString(TEAM_LINE_UP);
			string[] temp = value.Split(',');
			lineup[0]=int.Parse(temp[0]);
			lineup[1]=int.Parse(temp[1]);
			lineup[2]=int.Parse(temp[2]);
			// A stored value with only three entries leaves slot 3 at whatever the field already
			// held.
			if(temp.Length > 3){
				lineup[3]=int.Parse(temp[3]);
			}
		}
		return lineup;
	}

	/// <summary>
	/// 返回卡槽是否解锁
	/// </summary>
	/// <param name="slotIdx">卡槽索引</param>
	/// <returns><c>false</c>, 卡槽没有解锁, <c>true</c> 卡槽解锁.</returns>
	public bool GetSlotStatusIsUnLock(int slotIdx){

		// Slot 0 is unlocked the first time any slot is queried, and other slots without a stored
		// flag count as locked. Keys are the prefix plus the index, e.g. IS_CARD_SLOT_LOCK2, and
		// true means unlocked despite the prefix.
		if(!PlayerPrefs.HasKey (IS_CARD_SLOT_LOCK+0))
		{
			SetSlotStatusToUnLock(0);
		}

		if(!PlayerPrefs.HasKey(IS_CARD_SLOT_LOCK+slotIdx))
		{
			return false;
		}

		return PlayerPrefs.GetBool(IS_CARD_SLOT_LOCK+slotIdx);
	}

	/// <summary>
	/// 把卡槽设置成解锁状态
	/// </summary>
	/// <param name="slotIdx">卡槽索引</param>
	public void SetSlotStatusToUnLock(int slotIdx){
		PlayerPrefs.SetBool(IS_CARD_SLOT_LOCK+slotIdx, true,true);
	}

	/// <summary>
	/// 把卡槽设置成锁定状态
	/// </summary>
	/// <param name="slotIdx">卡槽索引</param>
	public void SetSlotStatusToLock(int slotIdx){
		PlayerPrefs.SetBool (IS_CARD_SLOT_LOCK + slotIdx, false,true);
		UnityEngine.Debug.LogError("lock! "+GetSlotStatusIsUnLock (slotIdx)+"  slot= "+slotIdx);
	}

	/// <summary>
	/// 获取阵容中角色卡的所有ID列表，角色卡上限为4张
	/// </summary>
	/// <returns>阵容中角色卡的所有ID列表</returns>
	public int[] GetContinuousLineUp(){
		// GetTeamNumber refreshes the field from storage before the loop reads it, so the array
		// size and the copied ids agree. Gaps are squeezed out, so {2,-1,1,-1} gives {2,1}.
		int[] nextLineup = new int[GetTeamNumber ()];
		int nextLineIndex = 0;
		for(int i=0;i<lineup.Length;i++){
			if(lineup[i] != -1){
				nextLineup [nextLineIndex] = lineup [i];
				nextLineIndex++;
			}
		}
		return nextLineup;
	}

	/// <summary>
	/// 添加卡片ID到阵容里
	/// </summary>
	/// <param name="cardId">卡片ID</param>
	public void AddToLineup(int cardId){
		// Fills the first empty slot. With all four slots taken the id is dropped, but the
		// unchanged lineup is still written back.
		lineup = GetLineUp();
		if(lineup[0] == -1){
			lineup[0] = cardId;
		}else if(lineup[1] == -1){
			lineup[1] = cardId;
		}else if(lineup[2] == -1){
			lineup[2] = cardId;
		}else if(lineup[3] == -1){
			lineup[3] = cardId;
		}
		SetTeamLineup(lineup[0],lineup[1],lineup[2],lineup[3]);
	}

	/// <summary>
	/// 从阵容中移除卡片ID
	/// </summary>
	/// <param name="cardId">卡片ID</param>
	public void RemoveFromLineup(int cardId){
		lineup = GetLineUp();
		int totalNumber = GetTeamNumber ();
		// The last remaining card is never removed. Otherwise only the first slot holding the id
		// is cleared and the gap stays, so removing 0 from {2,0,1,-1} stores {2,-1,1,-1}.
		if(totalNumber == 1){
			UnityEngine.Debug.Log("You must have one!");
		}else{
			if(lineup[0] == cardId){
				lineup[0] = -1;
			}else if(lineup[1] == cardId){
				lineup[1] = -1;
			}else if(lineup[2] == cardId){
				lineup[2] = -1;
			}else if(lineup[3] == cardId){
				lineup[3] = -1;
			}
		}
		SetTeamLineup(lineup[0],lineup[1],lineup[2],lineup[3]);
	}

	/// <summary>
	/// 判断卡片是否在锋型中
	/// </summary>
	/// <returns><c>true</c>, 卡片在锋型中, <c>false</c> 卡片不在锋型中.</returns>
	/// <param name="cardId">卡片ID</param>
	public bool isInLineup(int cardId){
		lineup = GetTeamLineup();
		return lineup [0] == cardId || lineup[1] == cardId || lineup[2] == cardId || lineup[3] == cardId;
	}

	/// <summary>
	/// 获取卡片在阵容中的位置
	/// </summary>
	/// <returns>卡片在阵容中的位置.</returns>
	/// <param name="cardId">卡片ID</param>
	public int GetCardLineupIndex(int cardId){
		// Returns the index (0 to 3) of the first slot holding the id, or -1 when no slot holds
		// it.
		lineup = GetLineUp();
		for(int i=0;i<4;i++){
			if(lineup[i] == cardId){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// 将卡片改换到某个位置
	/// </summary>
	/// <param name="slotId">卡片位置ID.</param>
	/// <param name="cardId">卡片ID.</param>
	public void ChangeToLineup(int slotId,int cardId){
		lineup = GetTeamLineup();
		// slotId must be 0 to 3, or the array index throws. The card already in that slot is
		// overwritten, and nothing stops the same id from ending up in two slots.
		lineup [slotId] = cardId;
		SetTeamLineup(lineup[0],lineup[1],lineup[2],lineup[3]);
	}

	/// <summary>
	/// 获取阵容中的卡片总数
	/// </summary>
	/// <returns>卡片总数.</returns>
	public int GetTeamNumber(){
		lineup = GetLineUp();
		int length = 0;
		for(int i=0;i<4;i++){
			if(lineup[i] != -1){
				length ++;
			}
		}
		return length;
	}

	/// <summary>
	///			加成公式是把 每个角色加成加起来
	/// </summary>
	/// <returns>得分加成</returns>
	public float GetTeamScoreMultiplier(bool isDetailPage = false){		
		lineup = GetLineUp();
		float returnMultiplier = 0;
		
		ICardService cardService = ServiceFactory.SharedFactory.GetCardService();
		bool isWorldEvent = false;
		EventInfo worldEventInfo;
		// The detail page always uses event bonuses whatever the current mode, and the bonuses
		// come from the last event read as underway.
		if(ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE || isDetailPage) {
			isWorldEvent = true;
			int worldId =ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId ();
			worldEventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(worldId);
		}
		else {
			worldEventInfo = null;
			isWorldEvent = false;
		}

		for(int i=0;i<4;i++){
			if(lineup[i] != -1){
				Card card = cardService.GetCard(lineup[i]);

				// A null event info falls back to the plain sum. Each card takes the bonus of the
				// first of the five character ids it matches, or 1 if none match. For example,
				// base values 0.5 and 0.3, with the first card matching a bonus of 2, give
				// 0.5*2+0.3 = 1.3.
				if (isWorldEvent && worldEventInfo != null) {
					float specialScoreMul = 1;
					if (card.characterId == worldEventInfo.scoreMutipleCharacterId0) {
						specialScoreMul = worldEventInfo.characterScoreMutiple0;
					}
					else if (card.characterId == worldEventInfo.scoreMutipleCharacterId1) {
						specialScoreMul = worldEventInfo.characterScoreMutiple1;
					}
					else if (card.characterId == worldEventInfo.scoreMutipleCharacterId2) {
						specialScoreMul = worldEventInfo.characterScoreMutiple2;
					}
					else if (card.characterId == worldEventInfo.scoreMutipleCharacterId3) {
						specialScoreMul = worldEventInfo.characterScoreMutiple3;
					}
					else if (card.characterId == worldEventInfo.scoreMutipleCharacterId4) {
						specialScoreMul = worldEventInfo.characterScoreMutiple4;
					}

					returnMultiplier += ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier (card.topStar, card.level, card.characterId) * specialScoreMul;
				}
				else {
					returnMultiplier += ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier (card.topStar, card.level, card.characterId);
				}

			}
		}
		return returnMultiplier;
	}

}
