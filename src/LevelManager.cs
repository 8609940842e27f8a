/*
 * Builds and walks the level sequence for a run. On Awake it picks a level-map text for the
 * current game mode. It parses that text, plus the level_groups and level_details resources, into
 * levelMap, levelGroupToLevels and levelToRoads, and chooses an opening level from big group 0.
 * Each GotoNextLevel advances a position inside a randomly picked sequence of group names and
 * moves to the next big group when that sequence ends, wrapping to a loop-back group past the last
 * one. It then draws a random level from the current group, using timestamps to avoid recent
 * repeats, and pattern node data for chosen levels is fetched through the pattern string server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
public class LevelManager : MonoBehaviour
{
	/*
     * Public
    */
	public IList<IList<IList<string>>> levelMap;
	/// <summary>
	/// Maps a group name to the level names listed for it in level_groups; repeated lines for one
	/// group append to the same list.
	/// </summary>
	public IDictionary<string, IList<string> > levelGroupToLevels;
	/// <summary>
	/// Maps a level name to the remaining tokens of its level_details line.
	/// </summary>
	public IDictionary<string, IList<string> > levelToRoads;
	/*
     * Private
    */
	private string lastLevel;
	private string currentLevel;
	/// <summary>
	/// Position inside the sequence of group names being walked,
	/// levelMap[bigGroupIdx][currentLevelGroupRandomIdx].
	/// </summary>
	private int levelGroupIdx;
	/// <summary>
	/// First index into levelMap; advances when a sequence ends and wraps as GotoNextLevel
	/// describes.
	/// </summary>
	private int bigGroupIdx;
	private IDictionary<int, int> lastBigGroupRandomIdx = new Dictionary<int, int>();
	/// <summary>
	/// Last level index drawn per group name, so the next draw for that group can avoid it; -1
	/// marks a group not drawn yet.
	/// </summary>
	private IDictionary<string, int> lastSmallGroupRandomIdx = new Dictionary<string, int>();
	/// <summary>
	/// Which sequence of the current big group is being walked; redrawn only when the big group
	/// changes.
	/// </summary>
	private int currentLevelGroupRandomIdx;
	/// <summary>
	/// True after SwitchToLevel until the next GotoNextLevel.
	/// </summary>
	public bool isSpecialLevel;
	/// <summary>
	/// Timestamp at which each level was last chosen; the group dictionary below does the same per
	/// group, and either qualifies again only when the gap exceeds 10.
	/// </summary>
	private IDictionary<string, int> levelLastTimestampDict = new Dictionary<string, int>();
	private IDictionary<string, int> levelGroupLastTimestampDict = new Dictionary<string, int>();
	/// <summary>
	/// Counts GotoNextLevel calls; the opening level is recorded at 0.
	/// </summary>
	private int levelTimestamp;
    /// <summary>
    /// Keyed by main task id; static, so it is shared across instances and rebuilt on each Awake.
    /// </summary>
    public static IDictionary<int, PushMapStartData> pushMapStartDatas;
    private IGamePatternStringServer iGamePatternStringServer;
    /// <summary>
    /// Reads PushMapStatus into pushMapStartDatas, where each row after the header holds a task id,
    /// a start speed and a loop-back big group index.
    /// </summary>
    void LoadPushMapStartData()
    {
        pushMapStartDatas = new Dictionary<int, PushMapStartData>();
        string[] lines = ((TextAsset)Resources.Load("PushMapStatus")).text.Split(new char[] { '\n' });
        // Starts at 1 to skip the header row.
        for (int lineIndex = 1; lineIndex < lines.Length; ++lineIndex)
        {
            if (lines[lineIndex].Trim().Length == 0)
            {
                // Reading stops at the first blank line, so any rows after it are ignored.
                break;
            }

            string[] tokens = lines[lineIndex].Split(new char[] { '\t', ' ' });
            tokens = DeleteStringBlank.DeleteBlank(tokens);

            //////////////////////////////////////////
            int myType = int.Parse(tokens[0]);
            // Invariant culture makes a decimal point parse the same whatever the device locale.
            float startSpeed = float.Parse(tokens[1], CultureInfo.InvariantCulture);
            int loopBackGroup = int.Parse(tokens[2]);
            // A duplicate id keeps the first row and only logs an error.
            if (pushMapStartDatas.ContainsKey(myType))
            {
                Debug.LogError("duplicated data!!!");
            }
            else
            {
                PushMapStartData data = new PushMapStartData();
                pushMapStartDatas[myType] = data;
                data.startSpeed = startSpeed;
                data.loopBackGroup = loopBackGroup;
            }
        }        
    }
    /// <summary>
    /// Overwritten at the start of every GotoNextLevel before it is read.
    /// </summary>
    static int currentLoopBackGroup = 20;
    // Use this for initialization
    void Awake()
    {
        LoadPushMapStartData();
        this.iGamePatternStringServer = ServiceFactory.SharedFactory.GetGamePatternStringServer();
        int index = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        // The game mode selects which level map text is parsed; every branch fills levelMap before
        // the opening pick below.
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE)
        {
            int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
            Debug.LogError("id========================" + eventId);
            EventInfo info = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
            Debug.LogError("map================" + info.lvMap);
            // The event's own map string is parsed directly when the pattern server recognizes it;
            // otherwise the default map is loaded.
            if (iGamePatternStringServer.CheackEventLevelIsContainsInLevelMap(info.lvMap))
            {
                LoadLevelDataFromString(info.lvMap);
            }
            else
            {
                LoadLevelData("level_map");
            } 
            // Pattern object data is read for level_map here, whichever map string was parsed
            // above.
            if (ServiceFactory.isUsedLevelNodeDataFromByte)
            {
                this.iGamePatternStringServer.ReadPatternObjectData("level_map");
            } 
        }
        else if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            int badgeGrade = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
            IList<Task> tempTaskList = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(badgeGrade);
            int assignMap = -1;
            // The map name comes from the first incomplete badge task; if all are complete,
            // assignMap stays -1 and the name becomes level_map_-1.
            for(int i = 0; i < tempTaskList.Count; i++)
            {
                if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(tempTaskList[i].id) == false)
                {
                    assignMap = tempTaskList[i].id;
                    break;
                }
            }
            Debug.LogError("挑战球等级=="+assignMap);
            LoadLevelData("level_map_"+assignMap);
        }
        else if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE)
        {
            Debug.Log("<color=teal>there??????????????????????????????</color> ");
            string levelPushMap = PlayerPrefs.GetString(UiGuiButton.CHEAT_PUSH_MAP_LOAD_MAP);
            Debug.Log("<color=teal>levelPushMap</color> " + levelPushMap);
            // Only a stored "0" or null falls through to the main task's map; any other value,
            // including the empty string PlayerPrefs.GetString returns for an absent key, is used
            // as the map name.
            if(levelPushMap != "0" && levelPushMap != null)
            {
                LoadLevelData(levelPushMap);
			}
            else
            {
                int index_ = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                LoadLevelData("level_map_" + index_);
            }
        }
        else
        {
            LoadLevelData("level_map");
        }
        // The opening level comes from big group 0: a random sequence, its first group name, then
        // a random level in that group, recorded at timestamp 0. levelGroupIdx stays 0, so the
        // first GotoNextLevel moves to the sequence's second entry, or on to big group 1 if the
        // sequence has only one.
        currentLevelGroupRandomIdx = Random.Range(0, levelMap[0].Count);
        lastBigGroupRandomIdx[0] = currentLevelGroupRandomIdx;
        string tGroupName = levelMap[0][currentLevelGroupRandomIdx][0];
        int tLevelIdx = Random.Range(0, levelGroupToLevels[tGroupName].Count);
        lastSmallGroupRandomIdx[tGroupName] = tLevelIdx;
        currentLevel = levelGroupToLevels[tGroupName][tLevelIdx];
        levelLastTimestampDict[currentLevel] = levelTimestamp;
	}

    public string GetCurrentLevel()
    {
        return currentLevel;
    }

    public string getLastLevel()
    {
        return lastLevel;
    }

    public PatternNodeDatalevelDataSwitch GetCurrentLevelData(string suffix)
    {
        return this.iGamePatternStringServer.GetpatternNodeDatalevelMager(currentLevel + suffix);
    }

    public PatternNodeDatalevelDataSwitch GetCurrentLevelDataForSea(string levelName)
    {
        return this.iGamePatternStringServer.GetpatternNodeDatalevelMager(levelName);
    }

    /// <summary>
    /// lastLevel is assigned only by GotoNextLevel, so before the first call it is null.
    /// </summary>
    public PatternNodeDatalevelDataSwitch getLastLevelData()
    {
        return this.iGamePatternStringServer.GetpatternNodeDatalevelMager(lastLevel);
    }

    public List<int> GetPatternChilds(string levelPatternName)
    {
        return this.iGamePatternStringServer.GetPatternChilds(levelPatternName);
    }

    /// <summary>
    /// Advances to the next level. The loop-back big group comes from pushMapStartDatas for the
    /// main task in push-map mode, and is 17 in other modes or when the task has no row.
    /// </summary>
    public void GotoNextLevel()
    {
        if(ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE)
        {
            int index_ = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;

            if (pushMapStartDatas.ContainsKey(index_))
            {
                currentLoopBackGroup = pushMapStartDatas[index_].loopBackGroup;
            }
            else
            {
                currentLoopBackGroup = 17;
            }
        }
        else
        {
            currentLoopBackGroup = 17;
        }
        levelTimestamp++;
        levelGroupIdx++;
        // When the sequence is exhausted, the walk moves to the next big group. Past the last one
        // it restarts at currentLoopBackGroup position 0 if that index exists, otherwise at big
        // group 0 position 1. With 18 big groups and loop-back 17 it continues at 17; with 17 big
        // groups it goes to 0 and skips that sequence's first entry.
        if (levelGroupIdx == levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count)
        {
            bigGroupIdx ++;
            levelGroupIdx = 0;
            if (bigGroupIdx >= levelMap.Count)
            {
                if (levelMap.Count > currentLoopBackGroup)
                {
                    bigGroupIdx = currentLoopBackGroup;
                    levelGroupIdx = 0;
                }
                else
                {
                    bigGroupIdx = 0;
                    levelGroupIdx = 1;
                }
            }
            if (!lastBigGroupRandomIdx.ContainsKey(bigGroupIdx))
            {
                lastBigGroupRandomIdx[bigGroupIdx] = -1;
            }
            // Up to 10 draws of a sequence in the new big group. A draw is accepted when its group
            // name at levelGroupIdx was not chosen within the last 10 steps; after 10 failures the
            // last draw stands.
            for (int i = 0; i < 10; ++ i)
            {
                currentLevelGroupRandomIdx = Random.Range(0, levelMap[bigGroupIdx].Count);
                // Sequences with fewer than two entries force position 0, which keeps position 1
                // from the wrap above in range; once reset it stays 0 for the remaining draws.
                if (levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count < 2)
                {
                    levelGroupIdx = 0;
                }
                string tGroupName = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][levelGroupIdx];
                // A group last chosen at timestamp 5 qualifies again at 16, since 16 - 5 = 11 >
                // 10.
                bool isGroupSwitchValid = !levelGroupLastTimestampDict.ContainsKey(tGroupName) || Mathf.Abs(levelGroupLastTimestampDict[tGroupName] - levelTimestamp) > 10;
                if (isGroupSwitchValid)
                {
                    break;
                }
            }
            lastBigGroupRandomIdx[bigGroupIdx] = currentLevelGroupRandomIdx;
        }

        // Runs on every call, not only on a big group change, so the group's timestamp is
        // refreshed each time it is visited.
        string curGroupName = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][levelGroupIdx];
        levelGroupLastTimestampDict[curGroupName] = levelTimestamp;
        int levelRandomIdx = 0;
        if (!lastSmallGroupRandomIdx.ContainsKey(curGroupName))
        {
             lastSmallGroupRandomIdx[curGroupName] = -1;
        }
        // Up to 10 draws of a level within the group. A draw must differ from the index last drawn
        // for this group, and the level must not have been chosen within 10 steps. A single-level
        // group fails the first test after its first use, so its tenth draw, index 0, is kept.
        for (int i = 0; i < 10; ++ i)
        {
            levelRandomIdx = Random.Range(0, levelGroupToLevels[curGroupName].Count);
            string tLevelName = levelGroupToLevels[curGroupName][levelRandomIdx];
            bool isLevelSwitchValid = !levelLastTimestampDict.ContainsKey(tLevelName) || Mathf.Abs(levelLastTimestampDict[tLevelName] - levelTimestamp) > 10;
            if (lastSmallGroupRandomIdx[curGroupName] != levelRandomIdx && isLevelSwitchValid)
            {
                break;
            }

        }            
        lastSmallGroupRandomIdx[curGroupName] = levelRandomIdx;
        // lastLevel is captured before currentLevel is replaced, so the analytics calls report the
        // finished level and then the new one.
        lastLevel = currentLevel;

        if (ServiceFactory.SharedFactory.GetIsCanTalkingData())
	    {
			TDGAMission.OnCompleted(lastLevel);
	    }

        currentLevel = levelGroupToLevels[curGroupName][levelRandomIdx];
        levelLastTimestampDict[currentLevel] = levelTimestamp;
		
        if (ServiceFactory.SharedFactory.GetIsCanTalkingData())
	    {
			TDGAMission.OnBegin(currentLevel);
	    }

        isSpecialLevel = false;
    }

    /// <summary>
    /// Sets a named level directly without touching timestamps, group position or lastLevel. The
    /// next GotoNextLevel continues the group walk as before and records this level as lastLevel.
    /// </summary>
    public void SwitchToLevel(string levelName)
    {
        currentLevel = levelName;
        isSpecialLevel = true;
    }

    Dictionary<string, int> stats = new Dictionary<string, int>();

    /// <summary>
    /// Each of the first 99 iterations calls GotoNextLevel twice and tallies only the first result
    /// in stats; the 100th calls it once. testCount persists, so a later call tallies nothing.
    /// </summary>
    void StartTest()
    {
        for(int i=0; i<100; ++i)
        {
            testCount ++;
            if (testCount < 100)
            {
                GotoNextLevel();
                Debug.Log(GetCurrentLevel());
                if (!stats.ContainsKey(GetCurrentLevel()))
                {
                    stats[GetCurrentLevel()] = 0;
                }
                stats[GetCurrentLevel()] += 1;
            }
            
            GotoNextLevel();
            Debug.Log("current level " + GetCurrentLevel());
        }
    }

    int testCount = 0;

    /// <summary>
    /// Parses the named map, then reads matching pattern object data when the byte flag is on.
    /// level_map always comes from the download server, other names from Resources.
    /// </summary>
    void LoadLevelData(string mapName)
    {
		Debug.Log("<color=teal>mapName=" +mapName+ "</color> ");
        if (mapName == "level_map")
        {
            LoadLevelDataFromString(ServiceFactory.SharedFactory.GetDownLoadServer().Load("level_map"));
        }
        else if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE)
        {
			// In push-map mode a missing resource falls back to level_map, and mapName is replaced
			// so the pattern data read below matches what was parsed.
			TextAsset ta = Resources.Load(mapName) as TextAsset;
			if(ta == null)
			{
				LoadLevelDataFromString(ServiceFactory.SharedFactory.GetDownLoadServer().Load("level_map"));
				mapName = "level_map";
			}
			else
			{
				LoadLevelDataFromString(ta.text);
			}
            
        }
        else
        {
            LoadLevelDataFromString(((TextAsset)Resources.Load(mapName)).text);
        }
		
		Debug.Log("<color=teal>mapName=" +mapName+ "</color> ");
		
        if (ServiceFactory.isUsedLevelNodeDataFromByte)
        {
            this.iGamePatternStringServer.ReadPatternObjectData(mapName);
        }
    }

	
	
    /// <summary>
    /// Fills levelMap from lines of the form "big sequence groupName", where
    /// levelMap[big][sequence] is the ordered list of group names GotoNextLevel walks. It then
    /// rebuilds both dictionaries from level_groups and level_details, whichever map was given.
    /// </summary>
    void LoadLevelDataFromString(string lvMap)
    {
        levelMap = new List<IList<IList<string>>>();
        string[] lines = lvMap.Split(new char[] { '\n' });
        Debug.Log("<color=teal>" + lvMap + "</color> ");
        for (int lineIndex = 0; lineIndex < lines.Length; ++lineIndex)
        {
            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            // No blank-token removal here, so the three fields must be separated by single tabs or
            // spaces; Trim on the third strips a trailing carriage return.
            string[] tokens = lines[lineIndex].Split(new char[] { '\t', ' ' });
            int first = int.Parse(tokens[0]);
            // Each index must already exist or be exactly one past the end, because only one list
            // is added; rows must list indices in order without gaps.
            if (levelMap.Count <= first)
            {
                levelMap.Add(new List<IList<string>>());
            }
            int second = int.Parse(tokens[1]);
            if (levelMap[first].Count <= second)
            {
                levelMap[first].Add(new List<string>());
            }
            levelMap[first][second].Add(tokens[2].Trim());
        }
        levelGroupToLevels = new Dictionary<string, IList<string> >();
        lines = ((TextAsset)Resources.Load("level_groups")).text.Split(new char[] { '\n' });
        for (int lineIndex = 0; lineIndex < lines.Length; ++lineIndex)
        {

            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            // Token 0 names the group, and every later non-empty token is a level in it.
            string[] tokens = lines[lineIndex].Split(new char[] { '\t', ' ' });
            tokens = DeleteStringBlank.DeleteBlank(tokens);

            string fileName = tokens[0].Trim();
            if (!levelGroupToLevels.ContainsKey(fileName))
            {
                levelGroupToLevels[fileName] = new List<string>();
            }
            for (int tokenIndex = 1; tokenIndex < tokens.Length; ++tokenIndex)
            {
                if (tokens[tokenIndex].Trim().Length > 0)
                {
                    levelGroupToLevels[fileName].Add(tokens[tokenIndex].Trim());
                }

            }
        }
        levelToRoads = new Dictionary<string, IList<string> >();
        lines = ((TextAsset)Resources.Load("level_details")).text.Split(new char[] { '\n' });
        for (int lineIndex = 0; lineIndex < lines.Length; ++lineIndex)
        {

            if (lines[lineIndex].Trim().Length == 0)
            {
                break;
            }

            string[] tokens = lines[lineIndex].Split(new char[] { '\t', ' ' });
            tokens = DeleteStringBlank.DeleteBlank(tokens);

            string fileName = tokens[0].Trim();
            if (!levelToRoads.ContainsKey(fileName))
            {
                levelToRoads[fileName] = new List<string>();
            }
            for (int tokenIndex = 1; tokenIndex < tokens.Length; ++tokenIndex)
            {
                if (tokens[tokenIndex].Trim().Length > 0)
                {
                    levelToRoads[fileName].Add(tokens[tokenIndex].Trim());
                }

            }
        }
    }


}
