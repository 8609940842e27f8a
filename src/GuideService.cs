/*
 * Holds every tutorial guide as a list of step lists and keeps the player's place in them, with
 * several one-time flags, in PreviewLabs.PlayerPrefs rather than in fields.
 * InitializeFreshmenGuide is the only code that fills guideDatas and guideCompleteConvertor, so
 * the methods that index them need it to have run first; it also seeds the stored guide index and
 * step to 0 when they are missing. Callers read the current step through
 * GetGuideStepFingerMoveData and advance with SetGuideStepToNext, which rolls over into the guide
 * named by guideCompleteConvertor, while SetGuideIndex jumps straight to a guide's first step and
 * the index -1 stands for no running guide. A separate comma-separated recycle list, limited to
 * the numbers in canRecycleGuideList, lets ActiveRecycle restart a stored guide later, and
 * RemoveRecycleList reports each actual removal to Flurry. Every GetIsFirst getter writes true on
 * its first read, so a flag reads true until its setter stores false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that keeps no progress in its own fields, only the step tables and the
/// completion map that InitializeFreshmenGuide builds. All position data lives under the static key
/// strings below, so any two instances read and write the same stored values.
/// </summary>
public class GuideService : MonoBehaviour, IGuideService
{
	/// <summary>
	/// The outer position is the guide number that GUIDE_INDEX, guideCompleteConvertor,
	/// canRecycleGuideList and ActiveRecycle's idx strings refer to; the inner position is the step
	/// number kept under GUIDE_STEP. Both numbers come only from the order of the Add calls in
	/// InitializeFreshmenGuide, so inserting or removing a list renumbers every later guide and
	/// changes what those stored and hard-coded numbers point at.
	/// </summary>
	private System.Collections.Generic.IList<System.Collections.Generic.IList<GuideStepData>> guideDatas;
	/// <summary>
	/// Maps a guide number to the guide started once that guide's last step is passed. -1 means no
	/// follow-on guide, since SetGuideIndex(-1) leaves no guide running; -2 means use the entry of
	/// the guide stored under LAST_GUIDE_INDEX instead. Sized to guideDatas.Count on the first
	/// InitializeFreshmenGuide call and never resized afterwards.
	/// </summary>
	private int[] guideCompleteConvertor;

	/// <summary>
	/// Shared target points reused by many steps, in the same coordinate space as the literal
	/// positions written into each step. Vector3 is a struct, so each step receives its own copy
	/// when InitializeFreshmenGuide assigns it; changing one of these fields later does not move
	/// steps that are already built.
	/// </summary>
	private Vector3 TASK_BUTTON_POSITION = new Vector3 (236, 413f, 0);
	private Vector3 TASK_GOTO_BUTTON_POSITION = new Vector3 (23.5f, -88f, 0);
	private Vector3 START_BUTTON_POSITION = new Vector3 (0, -350, 0);
	private Vector3 PLAYER_BUTTON_POSITION = new Vector3 (143f, -233f, 0f);
	private Vector3 BOBBLE_BUTTON_POSITION = new Vector3 (-46f, -233f, 0f);
    private Vector3 BUY_PLAYER_BUTTON_POSITION = new Vector3 (220f, -385f, 0f);
	private Vector3 RETURN_BUTTON_POSITION = new Vector3 (-251.5f, 399f, 0f);

	/// <summary>
	/// Assigned as stepPosition to steps that have no target of their own; at 9999 on each axis it
	/// lies well beyond the x and y of every other target in these tables, which stay within about
	/// ±500.
	/// </summary>
	private Vector3 FAR_AWAY_POSITION = new Vector3 (9999f, 9999f, 9999f);

    /// <summary>
    /// Guide numbers, that is positions in guideDatas, that ActiveRecycle may put in the recycle
    /// list. CheckIsRecycleGuide compares them as exact strings, so entries must be plain integers
    /// with no spaces. With the 56 guides built here, every number from 21 to 43 is listed except
    /// 22, 25, 38 and 42.
    /// </summary>
    private string canRecycleGuideList = "21,23,24,26,27,28,29,30,31,32,33,34,35,36,37,39,40,41,43"; 
	

	/// <summary>
	/// Keys for the one-time flags behind the GetIsFirst getters; each getter and setter pair reads
	/// and writes only its own key.
	/// </summary>
	private static string FIRST_FLY = "FIRST_FLY";
	private static string FIRST_AELLY = "FIRST_AELLY";
    private static string FIRST_EVENT = "FIRST_EVENT";
    private static string FIRST_EVENT_MARKET = "FIRST_EVENT_MARKET";
    private static string FIRST_PET = "FIRST_PET";
	private static string FIRST_TAIL = "FIRST_TAIL";
	private static string FIRST_TOOL = "FIRST_TOOL";

	/// <summary>
	/// Keys for the running guide number and the step inside it. In this class both are written
	/// only through SetGuideIndex and SetGuideStep, and SetGuideIndex always clears the step, so
	/// choosing a new guide never carries an old step number over.
	/// </summary>
	private static string GUIDE_INDEX = "GUIDE_INDEX";
	private static string GUIDE_STEP = "GUIDE_STEP";

	/// <summary>
	/// Read only by the -2 branch of SetGuideStepToNext; SetLastGuideIndex is its only writer in
	/// this class.
	/// </summary>
	private static string LAST_GUIDE_INDEX = "LAST_GUIDE_INDEX";


	/// <summary>
	/// A prefix only: the actual key is this text followed by the guide number, so the flag for
	/// index 7 is stored under LIGHT_GUIDE7.
	/// </summary>
	private static string LIGHT_GUIDE = "LIGHT_GUIDE";
	/// <summary>
	/// Holds guide numbers joined by commas, for example 23,30. After the last number is removed it
	/// holds an empty string, which GetRecycleList turns into a list with one empty entry rather
	/// than an empty list.
	/// </summary>
	private static string RECYCLE_LIST = "RECYCLE_LIST";
    /// <summary>
    /// A running total that SetHomeCount adds to; GetHomeCount seeds it with 0 on its first read.
    /// </summary>
    private static string HOME_COUNT = "HOME_COUNT";

	/// <summary>
	/// Returns true until SetIsFirstLigtGuide is called for the same index: the first read writes
	/// true under the prefixed key, and every later read returns whatever is stored. Each index has
	/// its own flag, so clearing index 3 leaves index 4 reading true.
	/// </summary>
	public bool GetIsFirstLigtGuide(int index)
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(LIGHT_GUIDE + index))
		{ 
			PreviewLabs.PlayerPrefs.SetBool(LIGHT_GUIDE + index,true,true);
		}
		bool b = PreviewLabs.PlayerPrefs.GetBool(LIGHT_GUIDE + index);
		return b;
	}
	/// <summary>
	/// Stores false under the same prefixed key that GetIsFirstLigtGuide reads, so that index reads
	/// false from now on.
	/// </summary>
	public void SetIsFirstLigtGuide(int index)
	{
		PreviewLabs.PlayerPrefs.SetBool(LIGHT_GUIDE + index,false,true);
	}

	/// <summary>
	/// Parses the stored string into a new List on every call, so edits to the returned list are
	/// not saved; AddRecycleList and RemoveRecycleList save by joining a list back into a string.
	/// When the key has never been written the result is an empty list.
	/// </summary>
	public List<string> GetRecycleList()
	{
		if(PreviewLabs.PlayerPrefs.HasKey(RECYCLE_LIST))
		{
			string recycleSt = PreviewLabs.PlayerPrefs.GetString(RECYCLE_LIST); 
			// Splitting an empty string yields one empty element, so a stored empty value comes
			// back with Count 1 and an empty first entry; ActiveRecycle's recycleList[0] check and
			// AddRecycleList's empty-entry removal both deal with that shape.
			List<string> recycleList = new List<string>(recycleSt.Split(','));
			return recycleList;
		}
		// No key yet: Count 0, which the Count check in ActiveRecycle rejects before any element
		// is read.
		List<String> nullList = new List<string>();
		return nullList;
	}

	/// <summary>
	/// Appends one guide number unless it is already present. Later calls rebuild the whole string,
	/// so stored 23 plus 30 becomes 23,30, while adding 23 again leaves the value unchanged and
	/// writes nothing.
	/// </summary>
	public void AddRecycleList(int index)
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(RECYCLE_LIST))
		{
			// First write: the number is stored alone, with no comma, which GetRecycleList later
			// splits into a one-entry list.
			string recycleSt = "" + index;
			PreviewLabs.PlayerPrefs.SetString(RECYCLE_LIST,recycleSt,true);
		}
		else
		{
			List<string> recycleList = GetRecycleList();
			// Entries are compared as text, so the duplicate check works because every entry is
			// written from an int in this class.
			if(!recycleList.Contains(index.ToString()))
			{
				//去掉空值
				if(recycleList.Contains(string.Empty))
				{
					// An empty entry exists only when RemoveRecycleList took out the last number
					// and stored an empty string. Without dropping it, adding 30 would join to ,30
					// and keep a blank entry at the front.
					recycleList.Remove(string.Empty);
				}
				recycleList.Add(index.ToString());
				// Join rebuilds the whole stored value, in insertion order with the new number
				// last.
				string recycleSt = String.Join(",",recycleList.ToArray());
				Debug.Log("zzzz=" + recycleSt);
				PreviewLabs.PlayerPrefs.SetString(RECYCLE_LIST,recycleSt,true);
			}
		}
	}

	/// <summary>
	/// Removes one guide number from the stored list and, only when it was actually present,
	/// rewrites the list and sends a finish event through FlurryRecord. A missing key or an absent
	/// number does nothing, so repeated calls for the same number log the event once.
	/// </summary>
	public void RemoveRecycleList(int index)
	{
		if(PreviewLabs.PlayerPrefs.HasKey(RECYCLE_LIST))
		{
			string recycleSt = PreviewLabs.PlayerPrefs.GetString(RECYCLE_LIST); 
			// Parsed the same way as GetRecycleList, so a stored empty value yields one empty
			// entry, which never matches a number's text.
			List<string> recycleList = new List<string>(recycleSt.Split(','));
			if(recycleList.Contains(index.ToString()))
			{
				// Remove takes out the first match only. Example: 23,30 minus 30 stores 23, and 23
				// minus 23 leaves an empty list that Join turns into an empty string.
				recycleList.Remove(index.ToString());
				string recycleString = String.Join(",",recycleList.ToArray());
				Debug.Log("zz=" + recycleString);
				PreviewLabs.PlayerPrefs.SetString(RECYCLE_LIST,recycleString,true);
				//record FlurryAgent
				FlurryRecord(index);
			}
		}
	}

	/// <summary>
	/// Logs an event named GUIDE_FINISH_INDEX with one parameter of the same name holding the guide
	/// number as text, so guide 23 is sent as the string 23.
	/// </summary>
	private void FlurryRecord(int index)
	{
		IDictionary<string, string> flurryDic = new Dictionary<string, string>();
		flurryDic.Add("GUIDE_FINISH_INDEX",index.ToString());
		FlurryAgent.logEvent("GUIDE_FINISH_INDEX",flurryDic,false);
	}


	/// <summary>
	/// Either records the running guide in the recycle list or, when no guide is running, restarts
	/// one stored guide. idx is a caller-supplied array of guide numbers as strings, searched from
	/// its last element back to its first; only guides that appear both in idx and in the stored
	/// list can be restarted.
	/// </summary>
	public void ActiveRecycle(string[] idx)
	{
		List<string> recycleList = GetRecycleList();

		//开始提示
		if(GetGuideIndex() == 0 || GetGuideIndex() == 2 || GetGuideIndex() == 1)
		{
			// While guide 0, 1 or 2 is running nothing enters the recycle list and no stored guide
			// is restarted.
			return;
		}

		int i = GetGuideIndex();

		// Any running guide, meaning an index other than -1, takes this branch. It is stored only
		// when canRecycleGuideList names it and it is not already stored, so guide 23 is added
		// once and guide 22 never.
		if(i != -1 && i != 1)
		{
		    if(CheckIsRecycleGuide(i) && !recycleList.Contains(i.ToString()))
			{
				AddRecycleList(i);

			}
		}
		else if(recycleList.Count > 0 && recycleList[0] != string.Empty)
		{
			// Indices 0 to 2 have already returned, so this branch runs only when the stored index
			// is -1. It also needs a non-empty first entry, which rules out both a missing key
			// (Count 0) and a stored empty string (one empty entry).
			Debug.Log("value=" + recycleList[0]);

			// Walks idx backwards and stops at the first match, so later elements win. With the
			// stored list 23,30 and idx {21, 23, 30}, kk starts at 2, 30 matches and guide 30
			// starts; 23 is never checked.
			for(int kk = idx.Length-1 ; kk >= 0 ; kk--)
			{
				if(recycleList.Contains(idx[kk]))
				{
					Debug.Log("----" + idx[kk]);
					// int.Parse succeeds because the matched string is also a stored entry, and
					// entries are written here only from ints. SetGuideIndex also resets
					// GUIDE_STEP, so the restarted guide begins at step 0.
					SetGuideIndex(int.Parse(idx[kk]));

					// The notification carries a hashtable whose only entry, keyed by
					// GuideFingerController.CAN_TALK, is false; this service is passed as the
					// sender.
					Hashtable hashtable = new Hashtable();
					hashtable.Add(GuideFingerController.CAN_TALK,false);
					NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_START_MOVE_FINGER,hashtable);
					// At most one guide is restarted per call, even when several idx entries are
					// stored.
					break;
				}

			}
		}
	}

	/// <summary>
	/// True when the number appears in canRecycleGuideList. Matching is on the decimal text, so -1
	/// and any other negative number are never recyclable.
	/// </summary>
	public bool CheckIsRecycleGuide(int index)
	{
		// The constant is split again on every call; nothing is cached.
		List<string> checkList = new List<string>(canRecycleGuideList.Split(',')); 

		if(checkList.Contains(index.ToString()))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the accumulated count, writing 0 the first time so that later SetHomeCount calls find
	/// the key present.
	/// </summary>
	public int GetHomeCount()
	{
        if (!PreviewLabs.PlayerPrefs.HasKey(HOME_COUNT))
        {
            PreviewLabs.PlayerPrefs.SetInt(HOME_COUNT, 0, true);
            return 0;
        }
        return PreviewLabs.PlayerPrefs.GetInt(HOME_COUNT);
	}

	/// <summary>
	/// Adds i to the stored count instead of replacing it: stored 3 with i = 2 becomes 5. Any i of
	/// 99999 or more is ignored, while a negative i passes the check and lowers the total.
	/// </summary>
	public void SetHomeCount(int i)
	{
        // Reads without the HasKey seeding that GetHomeCount does, so before any GetHomeCount call
        // the starting value is whatever PreviewLabs.PlayerPrefs returns for a missing key.
        int n = PreviewLabs.PlayerPrefs.GetInt(HOME_COUNT);
        if (i < 99999)
        {
            n += i;
            PreviewLabs.PlayerPrefs.SetInt(HOME_COUNT,n,true);
        }
	}

	/// <summary>
	/// Returns the step count of one guide, or -1 for the no-guide index. Any other value must be a
	/// valid position in guideDatas, otherwise the list indexer throws.
	/// </summary>
	public int GetGuideIndexLength(int index)
	{
		if(index == -1)
		{
			return -1;
		}
		return guideDatas[index].Count;
	}


	/// <summary>
	/// The first read stores true through SetIsFirstTool, and later reads return the stored value,
	/// so the flag stays true until SetIsFirstTool(false) is called.
	/// </summary>
	public bool GetIsFirstTool()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(FIRST_TOOL))
		{
			SetIsFirstTool(true);
		}
		bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_TOOL);
		return b;
	}

	/// <summary>
	/// Stores whatever is passed, so passing true makes GetIsFirstTool read true again.
	/// </summary>
	public void SetIsFirstTool(bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool(FIRST_TOOL,isFirst,true);
	}


	//尾部指引

	public bool GetIsFirstTail()
	{
		// Same first-read default as GetIsFirstTool: true is written through SetIsFirstTail when
		// the key is missing, then the stored flag is returned.
		if(!PreviewLabs.PlayerPrefs.HasKey(FIRST_TAIL))
		{
			SetIsFirstTail(true);
		}
		bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_TAIL);
		return b;
	}

	public void SetIsFirstTail(bool isFirst)
	{
		PreviewLabs.PlayerPrefs.SetBool(FIRST_TAIL,isFirst,true);
	}

    /// <summary>
    /// Defaults FIRST_PET to true on first read through SetIsFirstPet, then returns the stored
    /// flag.
    /// </summary>
    public bool GetIsFirstPet()
    {
        if (!PreviewLabs.PlayerPrefs.HasKey(FIRST_PET))
        {
            SetIsFirstPet(true);
        }
        bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_PET);
        return b;
    }

    public void SetIsFirstPet(bool isFirst)
    {
        PreviewLabs.PlayerPrefs.SetBool(FIRST_PET, isFirst, true);
    }

    /// <summary>
    /// Defaults FIRST_EVENT to true on first read through SetIsFirstEvent, then returns the stored
    /// flag.
    /// </summary>
    public bool GetIsFirstEvent()
    {
        if (!PreviewLabs.PlayerPrefs.HasKey(FIRST_EVENT))
        {
            SetIsFirstEvent(true);
        }
        bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_EVENT);
        return b;
    }

    public void SetIsFirstEvent(bool isFirst)
    {
        PreviewLabs.PlayerPrefs.SetBool(FIRST_EVENT, isFirst, true);
    }

    /// <summary>
    /// Defaults FIRST_EVENT_MARKET to true on first read, independent of FIRST_EVENT.
    /// </summary>
    public bool GetIsFirstEventMarket()
    {
        if (!PreviewLabs.PlayerPrefs.HasKey(FIRST_EVENT_MARKET))
        {
            SetIsFirstEventMarket(true);
        }
        bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_EVENT_MARKET);
        return b;
    }

    public void SetIsFirstEventMarket(bool isFirst)
    {
        PreviewLabs.PlayerPrefs.SetBool(FIRST_EVENT_MARKET, isFirst, true);
    }

    /// <summary>
    /// Defaults FIRST_FLY to true on first read through SetIsFirstFly, then returns the stored
    /// flag.
    /// </summary>
    public bool GetIsFirstFly()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(FIRST_FLY))
		{
			SetIsFirstFly(true);
		}
		bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_FLY);
		return b;
	}

	public void SetIsFirstFly(bool isfly)
	{
		PreviewLabs.PlayerPrefs.SetBool(FIRST_FLY,isfly,true);
	}

	/// <summary>
	/// Same first-read default as the other flags; the added Debug.Log calls show whether the key
	/// existed before this call and whether it was just created.
	/// </summary>
	public bool GetIsFirstAelly()
	{
		Debug.Log("abccc" + PreviewLabs.PlayerPrefs.HasKey(FIRST_AELLY));
		if(!PreviewLabs.PlayerPrefs.HasKey(FIRST_AELLY))
		{
			SetIsFirstAelly(true);
			Debug.Log("abc");
		}
		bool b = PreviewLabs.PlayerPrefs.GetBool(FIRST_AELLY);
		return b;
	}

	public void SetIsFirstAelly(bool isfirst)
	{

		PreviewLabs.PlayerPrefs.SetBool(FIRST_AELLY,isfirst,true);
		Debug.Log("aaaaaa");
	}

	/// <summary>
	/// Number of guides, 56 once InitializeFreshmenGuide has run; before that guideDatas is null
	/// and reading Count throws.
	/// </summary>
	public int GetGuideLength()
	{

		return guideDatas.Count;
	}

	/// <summary>
	/// The guide number that completion entries of -2 resolve through. Nothing here seeds the key,
	/// so before SetLastGuideIndex runs the result is whatever PreviewLabs.PlayerPrefs returns for
	/// a missing key.
	/// </summary>
	public int GetLastGuideIndex()
	{
		int lastGuideIndex = PreviewLabs.PlayerPrefs.GetInt(LAST_GUIDE_INDEX);
		return lastGuideIndex;
	}

	public void SetLastGuideIndex(int index)
	{
		Debug.Log("hahahaha");
		PreviewLabs.PlayerPrefs.SetInt(LAST_GUIDE_INDEX,index,true);
	}

	/// <summary>
	/// Switches to a guide and always restarts it at step 0, because SetGuideStep(0) runs after the
	/// index is stored. Passing -1 stops guiding, since SetGuideStepToNext and
	/// GetGuideStepFingerMoveData both treat -1 as no guide.
	/// </summary>
	public void SetGuideIndex(int index)
	{
		PreviewLabs.PlayerPrefs.SetInt(GUIDE_INDEX,index,true);
		Debug.Log("SetGuideIndex =" + index);
		SetGuideStep(0);
	}

	public int GetGuideIndex()
	{
		int index = PreviewLabs.PlayerPrefs.GetInt(GUIDE_INDEX);
		return index;
	}

	/// <summary>
	/// Step inside the current guide. When moved only by SetGuideStepToNext and SetGuideIndex it
	/// stays between 0 and the current guide's step count minus 1.
	/// </summary>
	public int GetGuideStep()
	{
		int step = PreviewLabs.PlayerPrefs.GetInt(GUIDE_STEP);
		return step;

	}


	/// <summary>
	/// Stores the step without checking it against the current guide's length; an out-of-range
	/// value surfaces later as an exception in GetGuideStepFingerMoveData.
	/// </summary>
	public void SetGuideStep(int step)
	{
		Debug.Log("<color=teal>" + step + "</color>   --??Step");
		PreviewLabs.PlayerPrefs.SetInt(GUIDE_STEP,step,true);
	}



	/// <summary>
	/// Advances to the next step of the current guide, or past its last step into the guide named
	/// by guideCompleteConvertor. Example: guide 0 has 8 steps, so from step 6 it moves to step 7,
	/// and from step 7 it moves to guide 2 at step 0, skipping guide 1. A one-step guide moves on
	/// at once. MyButton.isFreeze is set to false on both return paths.
	/// </summary>
	public void SetGuideStepToNext()
	{
		Debug.LogWarning("SetGuideStepToNext~  GuideIndex=" + GetGuideIndex() + "  Step=" + GetGuideStep());
		int step = GetGuideStep();
		int index = GetGuideIndex();

		// No guide running: there is nothing to advance, but the freeze flag is still cleared
		// before returning.
		if(index == -1)
		{
			
			MyButton.isFreeze = false;
			return;
		}
		// step + 1 <= Count - 1 is the same as step < Count - 1, that is, this guide has a further
		// step.
		if(step + 1 <= guideDatas[index].Count-1)
		{
			step++;
			SetGuideStep(step);
		}
		else
		{
			// The step is cleared here and again inside SetGuideIndex, so the next guide always
			// starts at step 0.
			SetGuideStep(0);

			// Looked up by the guide just finished. -1 ends guiding through SetGuideIndex(-1); a
			// non-negative value starts that guide.
			int convert = guideCompleteConvertor[index];                                                                        
			if(convert == -2)
			{
				// -2 goes through the guide stored under LAST_GUIDE_INDEX: if it holds 3, the next
				// guide is guideCompleteConvertor[3], which is 4.
				SetGuideIndex(guideCompleteConvertor[GetLastGuideIndex()]);
			}
			else
			{
				SetGuideIndex(convert);
			}
		}
		// Cleared only after the new step or guide has been stored.
		MyButton.isFreeze = false;
	}

	/// <summary>
	/// Returns the field itself, not a copy, so a caller that edits a step or a list changes what
	/// this service serves until the next InitializeFreshmenGuide call replaces the tables.
	/// </summary>
	public IList<IList<GuideStepData>> GetGuideStepMoveData()
	{
		return guideDatas;

	}

	/// <summary>
	/// The current step's data, or null when the stored guide index is -1. It indexes with the
	/// stored guide and step directly, so it throws if either is out of range for guideDatas.
	/// </summary>
	public GuideStepData GetGuideStepFingerMoveData()
	{
		if(GetGuideIndex() == -1)
		{
			return null;
		}
		GuideStepData guideStepData = guideDatas[GetGuideIndex()][GetGuideStep()];
		return guideStepData;
	}

	/// <summary>
	/// Seeds progress and builds all guide tables. Stored index and step are written only when
	/// missing, so existing values are kept, while guideDatas is replaced with freshly built steps
	/// on every call. Each block creates a new GuideStepData before filling it, because the one
	/// variable is reused throughout and an Add only stores a reference.
	/// </summary>
	public void InitializeFreshmenGuide()
	{
		// First run: start at guide 0. SetGuideIndex also writes GUIDE_STEP as 0, so the check
		// below then finds the key.
		if(!PreviewLabs.PlayerPrefs.HasKey(GUIDE_INDEX))
		{
			SetGuideIndex(0);
		}

		// Matters only when an index is stored without a step; after the branch above the key
		// always exists.
		if(!PreviewLabs.PlayerPrefs.HasKey(GUIDE_STEP))
		{
			SetGuideStep(0);
		}


		// A new outer list each call, so references obtained earlier through GetGuideStepMoveData
		// keep pointing at the old tables.
		guideDatas = new List<System.Collections.Generic.IList<GuideStepData>>();


		//开始不是泡泡时教学引导
		System.Collections.Generic.IList<GuideStepData> list0 = new List<GuideStepData>();
		// Guide 0, eight steps. Its completion entry is 2, so when its last step is passed
		// SetGuideStepToNext starts guide 2 and skips guide 1.
		GuideStepData guideStepData = new GuideStepData();


		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[5];
		guideStepData.Conversation[0] = "童鞋们！\n欢迎来到海底赛跑的训练营";
		guideStepData.Conversation[1] = "教练好萌呀~！！！";
		guideStepData.Conversation[2] = "-_-#......严肃！！";
		guideStepData.Conversation[3] = "两位菜鸟，接下来就由我教你们如何进行这个比赛。";
		guideStepData.Conversation[4] = "来吧！\n我们已经饥渴难耐了^3^";

		// Conversation and IsCoachTalking are allocated with the same length, so entry k of one
		// pairs with entry k of the other; here entries 0, 2 and 3 are true and 1 and 4 are false.
		guideStepData.IsCoachTalking = new bool[5];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = false;
		guideStepData.IsCoachTalking[2] = true;
		guideStepData.IsCoachTalking[3] = true;
		guideStepData.IsCoachTalking[4] = false;

		// A copy of START_BUTTON_POSITION, which guide 0 uses again in step 2.
		guideStepData.stepPosition = START_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list0.Add (guideStepData);


		// Step 1 of guide 0 sets no Conversation and has a delay of 0.7, the only non-zero delay
		// in this guide.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = new Vector3(0f,-130f);
		guideStepData.stepDelay = 0.7f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = START_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);

		// Step 3 has a Conversation with IsCoachMod false; the two are separate fields set per
		// step, not tied together.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[3];
		guideStepData.Conversation[0] = "这就是我们的比赛场地啦！";
		guideStepData.Conversation[1] = "矮油~不错哦！";
		guideStepData.Conversation[2] = "-_-#......严肃！！\n先看我示范！";

		guideStepData.IsCoachTalking = new bool[3];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = false;
		guideStepData.IsCoachTalking[2] = true;
		// Steps 3 to 7 of guide 0 all use FAR_AWAY_POSITION.
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list0.Add (guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "看好了吗？\n尼莫！现在换你来！";
		guideStepData.Conversation[1] = "（[ff9c00]接力[-]后将进入[ff9c00]自由操作[-]）";

		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);


		// Steps 5 and 6 set no Conversation; only stepDisc differs from step 1's layout.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*点确定*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*记录数据*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "结算";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list0.Add (guideStepData);


		// Guide 0 is complete at eight steps; steps are addressed only by their position in the
		// list, so removing one shifts every later step and changes what a stored GUIDE_STEP
		// points at.
		guideDatas.Add(list0);


		//碎泡泡逻辑置空
		System.Collections.Generic.IList<GuideStepData> listA = new List<GuideStepData>();
		// Guide 1 holds a single step with every field left at GuideStepData's defaults. Its
		// completion entry stays -1, and ActiveRecycle returns early while it runs.
		guideStepData = new GuideStepData ();
		listA.Add(guideStepData);
		guideDatas.Add(listA);


		//泡泡教学
		System.Collections.Generic.IList<GuideStepData> list1 = new List<GuideStepData>();

		// Guide 2, two steps. Its completion entry is -1, so SetGuideStepToNext leaves no guide
		// running after it.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "不提示,只能点弹窗";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0f,-31.3f);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list1.Add (guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "接下来就看你的了！\n努力去制霸全海吧！";
		guideStepData.Conversation[1] = "在路上，为师会帮你一步步成长的。";

		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list1.Add (guideStepData);

		guideDatas.Add(list1);

		System.Collections.Generic.IList<GuideStepData> list2 = new List<GuideStepData>();

		// Guide 3, eight steps, begins the chain 3 to 4 to 5 to 6 to 7 to 8 to 9 to 10 set in
		// guideCompleteConvertor; none of guides 3 to 10 is in canRecycleGuideList.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list2.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "为师一般不会轻易翻开这本秘籍。";
		guideStepData.Conversation[1] = "看好了！";

		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list2.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击开始游戏";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = START_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list2.Add(guideStepData);

		// Steps 3 and 4 of guide 3 carry no Conversation; only stepDisc and the far-away position
		// are set.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "游戏开始记录";
		guideStepData.stepDiscPositon = Vector3.zero;
		list2.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "数据记录";
		guideStepData.stepDiscPositon = Vector3.zero;
		list2.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "完成跳转按钮";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list2.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游得漂亮！快去领取奖励吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list2.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击领取奖励";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list2.Add(guideStepData);


		guideDatas.Add(list2);

		System.Collections.Generic.IList<GuideStepData> list3 = new List<GuideStepData>();

		// Guide 4, five steps; finishing it starts guide 5.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "真棒！\n再来看看秘籍！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list3.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "[ff9c00]【装备泡泡】[-]能提高分数加成，试试吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = new Vector3(-194.5f,-259f,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list3.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击返回";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = RETURN_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list3.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "恭喜你！装备完成啦！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list3.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "领奖";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list3.Add(guideStepData);

		guideDatas.Add(list3);

		//玻璃珠游戏开始引导
		System.Collections.Generic.IList<GuideStepData> list4 = new List<GuideStepData>();

		// Guide 5, seven steps. It is reached from guide 4 and also from guide 53, whose
		// completion entry is set to 5.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "是不是已经迫不及待想带着泡泡游上一局了？";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击开始";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = START_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*游戏开始用*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*记录数据*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "结算";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);

		//游戏结束引导
		guideStepData = new GuideStepData();
		// Steps 5 and 6 of guide 5 reuse the task button targets, in the same order guide 3 ends
		// with.
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击领取";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list4.Add(guideStepData);


		guideDatas.Add(list4);

		//玻璃珠招募引导


		System.Collections.Generic.IList<GuideStepData> list5 = new List<GuideStepData>();

		// Guide 6, eight steps; finishing it starts guide 7.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击前往";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "在这里，可以[ff9c00]【招募】[-]各种不同的角色哟！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-135.6f,-42.8f,0);
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击招募";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(94.2f, -326.3f, 0f);
		// Delay 2, the only non-zero delay in guide 6.
		guideStepData.stepDelay = 2f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击返回";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = RETURN_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "把刚招募到的麻圆换到队伍中吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-193f, 116f, 0f);
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击选取";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(210f, 118.8f, 0f);
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击领取";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list5.Add(guideStepData);

		guideDatas.Add(list5);


		//玻璃珠用上后游戏开始回到主界面

		System.Collections.Generic.IList<GuideStepData> list6 = new List<GuideStepData>();

		// Guide 7, seven steps, with the same sequence of targets as guide 5: the task goto
		// button, the start button, two far-away steps with only stepDisc, a far-away conversation
		// step, then the two task button targets.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "麻圆已经准备就绪了\n让他试试吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击开始";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = START_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*游戏开始用*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "*游戏结束数据储存用*";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "结算";

		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		//游戏结束走玻璃珠引导

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击领取";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list6.Add(guideStepData);

		guideDatas.Add(list6);


		//升级泡泡

		System.Collections.Generic.IList<GuideStepData> list7 = new List<GuideStepData>();



		// Guide 8, eight steps. These steps assign stepDiscPositon before stepDelay; the order of
		// the assignments has no effect.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "[ff9c00]【升级角色】[-]，就可以提高角色的[ff9c00]【分数加成】[-]。";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "升级尼莫！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0.1f,-34.5f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点升级";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(197.4f,110,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[3];
		guideStepData.Conversation[0] = "选择[ff9c00]角色卡[-]作为[ff9c00]升级材料[-]";
		guideStepData.Conversation[1] = "让为师与你合体吧~！";
		guideStepData.Conversation[2] = "O.O|||......";
		guideStepData.IsCoachTalking = new bool[3];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.IsCoachTalking[2] = false;
		guideStepData.stepPosition = new Vector3(-111f,-32f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点确定升级";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(183f,-356.7f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点返回";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = RETURN_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		// Delay 3 on this step; every other step of guide 8 uses 0.
		guideStepData.stepDelay = 3;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点领奖";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list7.Add(guideStepData);

		guideDatas.Add(list7);


		//突破泡泡
		System.Collections.Generic.IList<GuideStepData> list8 = new List<GuideStepData>();

		// Guide 9, nine steps; finishing it starts guide 10.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点前往";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "选择刚才升级成功的尼莫";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-110f,-34.5f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "满级角色可以进行[ff9c00]【突破】[-]\n提高角色等级上限。";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(197.4f,110,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "突破材料可以是[ff9c00]任意等级[-]";
		guideStepData.Conversation[1] = "请选择[ff9c00]相同角色\n[-]进行[ff9c00]【突破】[-]。";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = new Vector3(140f,-43f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点选择";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(205f,244.7f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点确定";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-70f,-306.4f,0);
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点返回";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = RETURN_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		// Delay 5, the only non-zero delay in guide 9.
		guideStepData.stepDelay = 5;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点任务";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点领奖";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0,0,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list8.Add(guideStepData);

		guideDatas.Add(list8);


		//突破后换上场与徽章挑战
		System.Collections.Generic.IList<GuideStepData> list9 = new List<GuideStepData>();

		// Guide 10, fifteen steps, the end of the chain from guide 3: its completion entry stays
		// -1.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "把[ff9c00]突破[-]后的尼莫换上场吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(226.6f, 334.2f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击卡槽";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-193f, 116f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击选择";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(212f, 117f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击确定";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-1f, 65f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "队伍[ff9c00]【分数加成】[-]达到一定数量[ff9c00]【徽章挑战】[-]就会出现";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-42f, 407.7f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "完成挑战可以开启[ff9c00]新功能[-]\n大幅提高[ff9c00]【分数加成】[-]！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(176f, -106.5f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		// Delay 1 here, while the step after it uses 0.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏开始用";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 1;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏开始用！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "这一步没用，但是暂时不能删！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-9.1f, -258f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		// Shares its position with the step before it; each is a separate object, so
		// SetGuideStepToNext passes through both.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "关闭挑战成功弹窗！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-9.1f, -258f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点确定关弹窗！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0f, -154f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		// Delay 3.5 on this step, the largest in guide 10.
		guideStepData.stepDelay = 3.5f;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "你目前的[ff9c00]【分数加成】[-]尚未达到下一次挑战的要求。";
		guideStepData.Conversation[1] = "达到[ff9c00]【分数加成】[-]要求后\n再来挑战[ff9c00]白银徽章[-]吧！";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = new Vector3(1.65f, -106f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "[ff9c00]【II号队员位置】[-]已经开启\n快为你的队伍添加成员吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-0.5f, 114.4f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "选择麻圆就解脱了";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(210f, 150f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "想要制霸全海！\n就要努力提高[ff9c00]【分数加成】[-]";
		guideStepData.Conversation[1] = "好好地使用秘籍\n接下来就看你们的啦！！";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list9.Add(guideStepData);

		guideDatas.Add(list9);


		//徽章挑战失败
		System.Collections.Generic.IList<GuideStepData> challengeFailList = new List<GuideStepData>();

		// Guide 11, seven steps, completion entry -1. Its first two steps have the same text and
		// position and differ only in IsCoachMod.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "别灰心哟，再试试，你一定行的！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(176f, -106.5f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "别灰心哟，再试试，你一定行的！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(176f, -106.5f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏开始用";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 1;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏开始用！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "saveData！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-9.1f, -258f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点挑战失败确定！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-9.1f, -258f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "回到主页！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-9.1f, -258f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		challengeFailList.Add(guideStepData);

		guideDatas.Add(challengeFailList);


		//赛事介绍
		System.Collections.Generic.IList<GuideStepData> eventIntroList = new List<GuideStepData>();

		// Guide 12, twelve steps. From here on some steps also fill IsHideMode and hideData.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "关闭弹窗！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "是时候去和其他玩家较量较量了！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		// In every step of this guide that sets them, IsHideMode and hideData are allocated with
		// the same length as Conversation, so the three arrays line up entry by entry.
		guideStepData.IsHideMode = new bool[1];
		guideStepData.IsHideMode[0] = true;
		guideStepData.hideData = new Vector2[1];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.stepPosition = new Vector3(-220f, -342f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "每天都会刷新不同主题的\n[ff9c00]日常赛[-]哦！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsHideMode = new bool[1];
		guideStepData.IsHideMode[0] = true;
		guideStepData.hideData = new Vector2[1];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.stepPosition = new Vector3(-23.5f, 144f, 0f);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[4];
		guideStepData.Conversation[0] = "赛事中，您将与全国1000名玩家一较高低！";
		guideStepData.Conversation[1] = "使用赛事[ff9c00]指定角色[-]参加比赛\n此角色[ff9c00]【分数加成】[-]会[ff9c00]翻倍[-]";
		guideStepData.Conversation[2] = "[ff9c00]第一种[-]奖励——[ff9c00]进度奖励[-]:\n达到[ff9c00]累计目标[-]，就能获奖";
		guideStepData.Conversation[3] = "下面是赛事的\n[ff9c00]第二种[-]奖励——";
		guideStepData.IsCoachTalking = new bool[4];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.IsCoachTalking[2] = true;
		guideStepData.IsCoachTalking[3] = true;
		// Four entries, matching the four Conversation lines above; only entry 3 is false.
		guideStepData.IsHideMode = new bool[4];
		guideStepData.IsHideMode[0] = true;
		guideStepData.IsHideMode[1] = true;
		guideStepData.IsHideMode[2] = true;
		guideStepData.IsHideMode[3] = false;
		guideStepData.hideData = new Vector2[4];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.hideData[1] = new Vector2(312f, 124f);
		guideStepData.hideData[2] = new Vector2(121f, -108f);
		// Pairs with IsHideMode[3] being false; 9999 matches the x and y of FAR_AWAY_POSITION.
		guideStepData.hideData[3] = new Vector2(9999f, 9999f);
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "[ff9c00]排名奖励[-]：[ff9c00]得分[-]越高，排名越靠前，奖励越丰厚哦！";
		guideStepData.Conversation[1] = "派出赛事[ff9c00]指定角色[-]，能大幅提高[ff9c00]分数加成[-]，轻松夺冠！";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.IsHideMode = new bool[2];
		guideStepData.IsHideMode[0] = true;
		guideStepData.IsHideMode[1] = true;
		guideStepData.hideData = new Vector2[2];
		guideStepData.hideData[0] = new Vector2(313f, -206f);
		guideStepData.hideData[1] = new Vector2(-256f, -379f);
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点go！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(185f, -360f);
		guideStepData.stepDiscPositon = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点开始！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(185f, -360f);
		guideStepData.stepDiscPositon = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏开始用！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsHideMode = new bool[1];
		guideStepData.IsHideMode[0] = true;
		guideStepData.hideData = new Vector2[1];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "为了更高的[ff9c00]得分[-]和[ff9c00]排名[-]！\n出击吧！少年~！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsHideMode = new bool[1];
		guideStepData.IsHideMode[0] = true;
		guideStepData.hideData = new Vector2[1];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		eventIntroList.Add(guideStepData);

		// Steps 9 and 10 of guide 12 are built identically; each is its own object, so the step
		// counter passes through both.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "结算";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "结算";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		eventIntroList.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "这里是你今日赛事[ff9c00]最高得分[-]的[ff9c00]排名[-]哦！";
		guideStepData.Conversation[1] = "看来不久之后，你就能制霸全海了呢！";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.IsHideMode = new bool[2];
		guideStepData.IsHideMode[0] = true;
		guideStepData.IsHideMode[1] = true;
		guideStepData.hideData = new Vector2[2];
		guideStepData.hideData[0] = new Vector2(0, 0.5f);
		guideStepData.hideData[1] = new Vector2(0, 0.5f);
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		eventIntroList.Add(guideStepData);

		guideDatas.Add(eventIntroList);


		//神秘巷子引导
		System.Collections.Generic.IList<GuideStepData> list10 = new List<GuideStepData>();

		// Guide 13, a single step; with one step, SetGuideStepToNext moves straight on to its
		// completion entry, -1.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "游戏中意外出现的神秘巷子，蕴藏着大量金币哟！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;

		list10.Add(guideStepData);
		guideDatas.Add(list10);
		//飞行引导
		System.Collections.Generic.IList<GuideStepData> list11 = new List<GuideStepData>();


		// Guide 14, eighteen steps. The first seventeen set isFlyMod, stepDisc, flyModClickType,
		// flyModClickTypePosition and hasArrow and leave every other field at GuideStepData's
		// defaults; the last step is built like the earlier non-flying steps.
		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "飞上海面，需要保持平衡！";
		// flyModClickType takes the values 1, 2, 3 and 4 in this guide; guide 45 uses 6 and 7.
		guideStepData.flyModClickType = 1;
		guideStepData.flyModClickTypePosition = new Vector3(0,-500f,0);
		// hasArrow is true only in steps 1 and 16 of this guide.
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "平衡条显示了角色的偏移情况！";
		guideStepData.flyModClickType = 1;
		guideStepData.flyModClickTypePosition = new Vector3(0,-500f,0);
		guideStepData.hasArrow = true;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色左偏了！狂戳右键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色左偏了！狂戳右键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(234,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色左偏了！狂戳右键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色右偏了！狂戳左键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色右偏了！狂戳左键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "角色右偏了！狂戳左键，平衡角色！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);



		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "飞向右滑动，变道!！";
		guideStepData.flyModClickType = 3;
		guideStepData.flyModClickTypePosition = new Vector3(0,-500f,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后角色会有较大偏移哦！快控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后角色会有较大偏移哦！快控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后角色会有较大偏移哦！快控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(-236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);




		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "再来练习一次变道吧！";
		guideStepData.flyModClickType = 4;
		guideStepData.flyModClickTypePosition = new Vector3(0,-500,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后会有较大偏移哦！控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后会有较大偏移哦！控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "变道后会有较大偏移哦！控制平衡吧！";
		guideStepData.flyModClickType = 2;
		guideStepData.flyModClickTypePosition = new Vector3(236,-390,0);
		guideStepData.hasArrow = false;
		list11.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "飞行能量快耗光了！收集能量球补充能量吧！";
		guideStepData.flyModClickType = 1;
		guideStepData.flyModClickTypePosition = new Vector3(0,-500f,0);
		guideStepData.hasArrow = true;
		list11.Add(guideStepData);


		// The only step of guide 14 without isFlyMod; it sets the same fields as the non-flying
		// steps of guide 0.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0f;
		guideStepData.stepDisc = "数据记录";
		guideStepData.stepDiscPositon = Vector3.zero;
		list11.Add(guideStepData);

		guideDatas.Add(list11);

		//开启宠物逻辑
		System.Collections.Generic.IList<GuideStepData> list12 = new List<GuideStepData>();


        // Guide 15, five steps; its first step has delay 2.
        guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "真棒！\n现在你已经解锁了[ff9c00]宠物[-]!";
		guideStepData.Conversation[1] = "为师送你一只宠物，帮助你更好地制霸全海！";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.IsCoachTalking[1] = true;
		guideStepData.stepPosition = new Vector3(0f,-330f,0);
		guideStepData.stepDelay = 2;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list12.Add(guideStepData);


        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = false;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "点去宠物界面";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(135f, -220f, 0f);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        guideStepData.stepDiscPositon = Vector3.zero;
        list12.Add(guideStepData);

        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "宠物会在游戏中和您一起冒险哦！快装上试试吧！";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-190f, -245f, 0f);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        guideStepData.stepDiscPositon = Vector3.zero;
        list12.Add(guideStepData);

		guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "这里可以抽取到各种宠物";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(170, 255, 0);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        guideStepData.stepDiscPositon = Vector3.zero;
        list12.Add(guideStepData);

        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "每天还有一次[ff9c00]免费抽取[-]的机会！";
        guideStepData.Conversation[1] = "可要好好爱惜它们哟！";
        guideStepData.IsCoachTalking = new bool[2];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;
        guideStepData.stepPosition = FAR_AWAY_POSITION;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        guideStepData.stepDiscPositon = Vector3.zero;
        list12.Add(guideStepData);

		guideDatas.Add(list12);


        System.Collections.Generic.IList<GuideStepData> list13 = new List<GuideStepData>();

        // Guide 16. Guides 16 to 30 hold one step each, except guide 28, which has two.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "升级泡泡可以提高队伍的\n[ff9c00]【分数加成】[-]哟！";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-60, -233, 0);
        guideStepData.stepDiscPositon = new Vector3(0,0,0);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list13.Add(guideStepData);

        guideDatas.Add(list13);


        System.Collections.Generic.IList<GuideStepData> list14 = new List<GuideStepData>();

        // Guide 17, one step with two Conversation lines.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "通过赛事的进度奖励和排行奖励，可以收集[ff9c00]赛事货币[-]。";
        guideStepData.Conversation[1] = "[ff9c00]赛事货币[-]可以兑换神秘生物哦！快去看看吧！";
        guideStepData.IsCoachTalking = new bool[2];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;

        guideStepData.stepPosition = new Vector3(145, 280, 0);
        guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list14.Add(guideStepData);


        guideDatas.Add(list14);


        ////////////////////////////装备经验引导////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list15 = new List<GuideStepData>();

        // Guide 18, one step.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "升级可以让道具更持久哟！";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;

        guideStepData.stepPosition = new Vector3(205, 226.7f, 0);
        guideStepData.stepDiscPositon = new Vector3(0, 0, 0);
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list15.Add(guideStepData);

        guideDatas.Add(list15);

		////////////////////////////全新家园介绍////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list16 = new List<GuideStepData>();
		// Guide 19, one step; its stepPosition matches the one used again in guide 37.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[2];
		guideStepData.Conversation[0] = "这里就是你的伙伴大本营了";
		guideStepData.Conversation[1] = "在这里你可以对角色进行\n[ff9c00]升级[-]和[ff9c00]突破[-]。";
		guideStepData.IsCoachTalking = new bool[2];
		guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;
        guideStepData.stepPosition = new Vector3(200f, 99f);
        guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list16.Add(guideStepData);
		guideDatas.Add(list16);

		////////////////////////////角色升级介绍////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list17 = new List<GuideStepData>();
		// Guide 20, one step at FAR_AWAY_POSITION.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "请选择[ff9c00]角色卡[-]作为[ff9c00]升级材料[-]。";
		guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = FAR_AWAY_POSITION;
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list17.Add(guideStepData);
        guideDatas.Add(list17);

		////////////////////////////角色突破介绍////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list18 = new List<GuideStepData>();
		// Guide 21, the lowest number listed in canRecycleGuideList.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "用[ff9c00]任意等级[-]的[ff9c00]相同角色[-]\n作为材料[-]进行[ff9c00]【突破】[-]。";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(140f, -114f, 0);
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list18.Add(guideStepData);
        guideDatas.Add(list18);


		////////////////////////////装备泡泡介绍////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list19 = new List<GuideStepData>();
		// Guide 22, left out of canRecycleGuideList although its neighbours 21 and 23 are listed.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "[ff9c00]【装备泡泡】[-]能提高分数加成，试试吧！"; ;
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = FAR_AWAY_POSITION;
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list19.Add(guideStepData);
        guideDatas.Add(list19);

		////////////////////////////招募卡牌引导////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list20 = new List<GuideStepData>();
		// Guide 23, recyclable.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "赶紧来[ff9c00]招募[-]一名新队员吧！";
		guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-137f, -21f);
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list20.Add(guideStepData);
        guideDatas.Add(list20);

        ////////////////////////////开启新角色卡牌////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list21 = new List<GuideStepData>();
        // Guide 24, recyclable. This is the first step to set FXname and FXPosition; steps that
        // leave them unset keep GuideStepData's defaults.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "恭喜你，解锁了第一批[ff9c00]宠物[-]\n购买一只试试吧！";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-112.5f, -261, 0);
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
		guideStepData.FXname = "paopaozhuangbeianniu";
		guideStepData.FXPosition = new Vector3(-194.5f,-212f,0);
        list21.Add(guideStepData);
        guideDatas.Add(list21);

        ////////////////////////////切换角色卡片////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list22 = new List<GuideStepData>();
        // Guide 25, not in canRecycleGuideList.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "宠物需要[ff9c00]解锁[-]后才能获得";
        guideStepData.Conversation[1] = "完成“闯关模式”[ff9c00]第10关[-]\n就可以解锁第一批宠物了！";
        guideStepData.IsCoachTalking = new bool[2];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;
        guideStepData.stepPosition = FAR_AWAY_POSITION;
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list22.Add(guideStepData);
        guideDatas.Add(list22);
        ////////////////////////////开启每日赛事////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list23 = new List<GuideStepData>();
        // Guide 26, recyclable, one step with two Conversation lines.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "每天都会刷新不同主题的\n[ff9c00]日常赛[-]！";
        guideStepData.Conversation[1] = "选择一个试试吧！";
        guideStepData.IsCoachTalking = new bool[2];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;

        guideStepData.stepPosition = new Vector3(0, 174);
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list23.Add(guideStepData);
        guideDatas.Add(list23);

        ////////////////////////////开启赛事专属货币////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list24 = new List<GuideStepData>();
        // Guide 27, recyclable, one step with an effect name and position.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "是时候去和其他玩家较量较量了！";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;

        guideStepData.stepPosition = new Vector3(-220f, -311, 0);
        guideStepData.stepDiscPositon = Vector3.zero;
        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
		guideStepData.FXname = "saishianniu";
		guideStepData.FXPosition = new Vector3(-219f, -281f, 0);
        list24.Add(guideStepData);
        guideDatas.Add(list24);
        ////////////////////////////开启指定角色Buff////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list25 = new List<GuideStepData>();
        // Guide 28, two steps that share stepPosition, FXname and FXPosition and differ in
        // IsCoachMod and text.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[2];
        guideStepData.Conversation[0] = "赛事中，您将与全国随机\n100名玩家一较高低！";
        guideStepData.Conversation[1] = "参与赛事，可以获得\n[ff9c00]丰厚的奖励哦！[-]";

        guideStepData.IsCoachTalking = new bool[2];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.IsCoachTalking[1] = true;

        guideStepData.stepPosition = new Vector3(185, -331f);
        guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.FXname = "saishi_GO";
		guideStepData.FXPosition = new Vector3(188f,-317,4500f);

        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list25.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "关闭弹窗";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(185, -331f);
		guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.FXname = "saishi_GO";
		guideStepData.FXPosition = new Vector3(188f,-317,4500f);

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list25.Add(guideStepData);
        guideDatas.Add(list25);

        ////////////////////////////开启能量条引导////////////////////////////
        System.Collections.Generic.IList<GuideStepData> list26 = new List<GuideStepData>();
        // Guide 29, one step with an effect name and position.
        guideStepData = new GuideStepData();
        guideStepData.IsCoachMod = true;
        guideStepData.Conversation = new string[1];
        guideStepData.Conversation[0] = "队伍[ff9c00]【分数加成】[-]达到一定数量[ff9c00]【徽章挑战】[-]就会出现";
        guideStepData.IsCoachTalking = new bool[1];
        guideStepData.IsCoachTalking[0] = true;
        guideStepData.stepPosition = new Vector3(-42f, 407.7f, 4246f);

        guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.FXname = "huizhanganniuxiaoguo";
		guideStepData.FXPosition = new Vector3(-39.6f, 451.5f, 0f);

        guideStepData.stepDelay = 0;
        guideStepData.stepDisc = " ";
        list26.Add(guideStepData);
        guideDatas.Add(list26);

		////////////////////////////开启II号队位引导////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list27 = new List<GuideStepData>();


		// Guide 30, one step; the last of the run of single-step guides that starts at 16.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "完成挑战可获得[ff9c00]全新徽章[-]\n并开启[ff9c00]【II号队位】[-]！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = new Vector3(176f, -106.5f, 0);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);

		guideStepData.FXname = "huizhang_qiangwangtiaozhan";
		guideStepData.FXPosition = new Vector3(181.7f, -64f, 0f);

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list27.Add(guideStepData);
		guideDatas.Add(list27);

		////////////////////////////进阶版徽章_挑战弹框引导////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list28 = new List<GuideStepData>();
		// Guide 31, three steps. The first two are built identically; only the third is in coach
		// mode and sets an effect.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "别灰心哟，再试试，你一定行的！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;

		guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list28.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "别灰心哟，再试试，你一定行的！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;

		guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list28.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "别灰心哟，再试试，你一定行的！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = new Vector3(176f, -106.5f, 0);
		guideStepData.stepDiscPositon = new Vector3(0, 0, 0);

		guideStepData.FXname = "huizhang_qiangwangtiaozhan";
		guideStepData.FXPosition = new Vector3(182.8f, -65f, 0f);

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list28.Add(guideStepData);
		guideDatas.Add(list28);
		////////////////////////////II号队位开启引导////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list29 = new List<GuideStepData>();
		// Guide 32, one step with an effect name and position.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "尝试装上你的[ff9c00]II号队员[-]吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0f, 148f, 6150f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.FXname = "jiahao";
		guideStepData.FXPosition = new Vector3(-4f, 152f, 4000f);
		list29.Add(guideStepData);
		guideDatas.Add(list29);

		////////////////////////////角色卡牌没有新角色////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list30 = new List<GuideStepData>();
		// Guides 33, 34 and 35 are single steps that differ in stepPosition; only guide 35 sets an
		// effect.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "不说话！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(215f,113f,0);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list30.Add(guideStepData);
		guideDatas.Add(list30);

		System.Collections.Generic.IList<GuideStepData> list31 = new List<GuideStepData>();
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "不说话！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(215f,148f,0);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list31.Add(guideStepData);
		guideDatas.Add(list31);

		System.Collections.Generic.IList<GuideStepData> list32 = new List<GuideStepData>();
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "不说话！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		// Vector3.zero is a real target here, unlike the far-away position used for steps without
		// one.
		guideStepData.stepPosition = Vector3.zero;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.FXname = "saishi_GO";
		guideStepData.FXPosition = new Vector3(188f,-317,4500f);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list32.Add(guideStepData);
		guideDatas.Add(list32);
		////////////////////////////突破泡泡突破///////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list33 = new List<GuideStepData>();
		// Guide 36, one step.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "满级角色可以进行[ff9c00]【突破】[-]";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-143f,-218f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list33.Add(guideStepData);
		guideDatas.Add(list33);
		////////////////////////////泡泡满级提示///////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list34 = new List<GuideStepData>();
		// Guide 37, one step, at the same stepPosition as guide 19.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "恭喜你，角色满级了！！\n点击[ff9c00]【突破】[-]提高[ff9c00]等级上限[-]";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(200f, 99f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list34.Add(guideStepData);
		guideDatas.Add(list34);

		////////////////////////////七日任务完成可以获取丰富奖励///////////////////////
		System.Collections.Generic.IList<GuideStepData> list35 = new List<GuideStepData>();
		// Guide 38, two steps, one of the numbers left out of canRecycleGuideList.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "完成关卡\n可以获得[ff9c00]丰富奖励[-]哦！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0, -180f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list35.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		// A Conversation holding one empty string, not a null array; guides 39, 48, 49, 50 and 51
		// use the same form.
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(190, -296);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list35.Add(guideStepData);

		guideDatas.Add(list35);

		////////////////////////////七日任务完成可以////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list36 = new List<GuideStepData>();
		// Guide 39, two steps; the second has delay 0.7.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "[ff9c00]闯关模式[-]的丰富奖励\n能帮你顺利的制霸全海！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0, -315f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list36.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(0f, -115);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0.7f;
		guideStepData.stepDisc = " ";
		list36.Add(guideStepData);

		guideDatas.Add(list36);

		////////////////////////////指明突破箭头攻坚////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list37 = new List<GuideStepData>();
		// Guide 40, one step at FAR_AWAY_POSITION.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "找到左上角有[ff9c00]突破箭头[-]的角色，对他进行突破。";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list37.Add(guideStepData);
		guideDatas.Add(list37);

		////////////////////////////强制升级泡泡////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list38 = new List<GuideStepData>();
		// Guide 41, one step.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点击按钮\n对角色进行[ff9c00]升级[-]吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(200f, 96f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list38.Add(guideStepData);
		guideDatas.Add(list38);

		////////////////////////////强制点击招募发引导文字////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list39 = new List<GuideStepData>();
		// Guide 42, not in canRecycleGuideList.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "在这里，可以[ff9c00]【招募】[-]各种不同的队员哟！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(217f, -315f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list39.Add(guideStepData);
		guideDatas.Add(list39);

		////////////////////////////强制点击角色////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list40 = new List<GuideStepData>();
		// Guide 43, the highest number listed in canRecycleGuideList.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "目前你只有一个队员\n快去[ff9c00]招募[-]一只新队员吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = Vector3.zero;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list40.Add(guideStepData);
		guideDatas.Add(list40);
		////////////////////////////进入赛事////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list41 = new List<GuideStepData>();
		// Guide 44, two steps that share position and effect.
		guideStepData = new GuideStepData();


		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "周赛每日只有[ff9c00]3次[-]参赛机会\n您将与全国玩家一较高低！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;

		guideStepData.stepPosition = new Vector3(185, -331f);
		guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.FXname = "saishi_GO";
		guideStepData.FXPosition = new Vector3(188f,-317,4500f);

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list41.Add(guideStepData);
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "继续点";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(185, -331f);
		guideStepData.stepDiscPositon = Vector3.zero;

		guideStepData.FXname = "saishi_GO";
		guideStepData.FXPosition = new Vector3(188f,-317,4500f);

		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list41.Add(guideStepData);

		guideDatas.Add(list41); 

		////////////////////////////宠物消失逻辑////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list42 = new List<GuideStepData>();

		// Guide 45, three flying steps with click types 6, 7 and 7 and an empty stepDisc.
		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "";
		guideStepData.flyModClickType = 6;
		guideStepData.flyModClickTypePosition = new Vector3(0,-50f,0);
		guideStepData.hasArrow = false;
		list42.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "";
		guideStepData.flyModClickType = 7;
		guideStepData.flyModClickTypePosition = new Vector3(0,0f,0);
		guideStepData.hasArrow = false;
		list42.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.isFlyMod = true;
		guideStepData.stepDisc = "";
		guideStepData.flyModClickType = 7;
		guideStepData.flyModClickTypePosition = new Vector3(0,0f,0);
		guideStepData.hasArrow = false;
		list42.Add(guideStepData);


		guideDatas.Add(list42);
		System.Collections.Generic.IList<GuideStepData> list43 = new List<GuideStepData>();
		// Guide 46, one step; its position equals step 1 of guide 48.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;

		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "bushuohua";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(2f,-210f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list43.Add(guideStepData);
		guideDatas.Add(list43);

		System.Collections.Generic.IList<GuideStepData> list44 = new List<GuideStepData>();
		// Guide 47, two steps whose positions equal steps 2 and 3 of guide 48.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;

		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "快来感受一下[ff9c00]新角色[-]吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-194f,102f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list44.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(215.5f, 111.9f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list44.Add(guideStepData);
		guideDatas.Add(list44);

		System.Collections.Generic.IList<GuideStepData> list45 = new List<GuideStepData>();
		// Guide 48, five steps; the last one is in coach mode at FAR_AWAY_POSITION.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "欢迎来到[ff9c00]【试炼关卡】[-]！\n为师会带你一步步制霸全海";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-96f, -162f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list45.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(2f,-210f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list45.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-194f,102f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list45.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(215.5f, 111.9f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list45.Add(guideStepData);
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "恭喜完成试炼！快回到[ff9c00]闯关模式[-]领取奖励吧！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list45.Add(guideStepData);
		guideDatas.Add(list45);
		////////////////////////////碎泡泡瞄准////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list46 = new List<GuideStepData>();
		// Guide 49. Guides 49 and 50 each have two steps at FAR_AWAY_POSITION and differ only in
		// the first step's IsCoachMod.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "瞄准前方，发射";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list46.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list46.Add(guideStepData);

		guideDatas.Add(list46);

		////////////////////////////受击致晕，被碎瞄准////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list47 = new List<GuideStepData>();
		// Guide 50; its first step has IsCoachMod false where guide 49's has true.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "瞄准前方，发射";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list47.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = FAR_AWAY_POSITION;
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list47.Add(guideStepData);

		guideDatas.Add(list47);


		System.Collections.Generic.IList<GuideStepData> list48 = new List<GuideStepData>();
		// Guide 51, one step.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-188f, 150f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list48.Add(guideStepData);
		guideDatas.Add(list48);
		////////////////////////////标志解析/任务书解析////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list49 = new List<GuideStepData>();
		// Guide 52, one step.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = true;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "这里是每关需要完成的[ff9c00]任务[-]哦！！";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-204f, 449f, -501f);
		guideStepData.stepDiscPositon = Vector3.zero;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		list49.Add(guideStepData);
		guideDatas.Add(list49);

		////////////////////////////罐子装备提示////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list50 = new List<GuideStepData>();
		// Guide 53, six steps. Its completion entry is written through guideDatas.Count - 3 as 5,
		// so finishing it continues into guide 5 and the chain after it.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;

		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "点前往";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击装备";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = new Vector3(-190f,-245f,0);
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击返回";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = RETURN_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);


		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "领奖";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list50.Add(guideStepData);

		guideDatas.Add(list50);

		////////////////////////////点击任务书////////////////////////////
		System.Collections.Generic.IList<GuideStepData> taskButtonList = new List<GuideStepData>();
		// Guide 54, one step; its completion entry is -2, written through guideDatas.Count - 2.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;

		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		taskButtonList.Add(guideStepData);

		guideDatas.Add(taskButtonList);

		////////////////////////////飞行模式装备礼袋快速收集////////////////////////////
		System.Collections.Generic.IList<GuideStepData> list51 = new List<GuideStepData>();
		// Guide 55, the last list, two steps; its completion entry is -2, written through
		// guideDatas.Count - 1.
		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;

		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击任务书";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list51.Add(guideStepData);

		guideStepData = new GuideStepData();
		guideStepData.IsCoachMod = false;
		guideStepData.Conversation = new string[1];
		guideStepData.Conversation[0] = "请点击领奖";
		guideStepData.IsCoachTalking = new bool[1];
		guideStepData.IsCoachTalking[0] = true;
		guideStepData.stepPosition = TASK_GOTO_BUTTON_POSITION;
		guideStepData.stepDelay = 0;
		guideStepData.stepDisc = " ";
		guideStepData.stepDiscPositon = Vector3.zero;
		list51.Add(guideStepData);

		// Appending a list after this one would make the new list Count - 1 and shift which guides
		// receive the -2 and 5 entries set below.
		guideDatas.Add(list51);

		// Built only on the first call; later calls rebuild guideDatas but keep this array, so its
		// length is the guide count at that first call.
		if(guideCompleteConvertor == null)
		{
			// A new int array starts as all zeros, and 0 is a valid guide number, so every entry
			// is first filled with -1.
			guideCompleteConvertor = new int[guideDatas.Count];
			for(int i = 0;i < guideCompleteConvertor.Length;i++)
			{
				guideCompleteConvertor[i] = -1;
			}
			// Guide 0 continues into guide 2, bypassing guide 1.
			guideCompleteConvertor[0] = 2;
			// The loop already set -1; guide 2 ends guiding.
			guideCompleteConvertor[2] = -1;
			// Entries 3 to 9 form the chain up to guide 10, which keeps -1, so the chain stops
			// there.
			guideCompleteConvertor[3] = 4;
			guideCompleteConvertor[4] = 5;
			guideCompleteConvertor[5] = 6;
			guideCompleteConvertor[6] = 7;
			guideCompleteConvertor[7] = 8;
			guideCompleteConvertor[8] = 9;
	        guideCompleteConvertor[9] = 10;
	        // Count - 1 and Count - 2, guides 55 and 54 with the lists built above, resolve
	        // through LAST_GUIDE_INDEX in SetGuideStepToNext.
	        guideCompleteConvertor[guideDatas.Count-1] = -2;
			guideCompleteConvertor[guideDatas.Count-2] = -2;
			// Count - 3, guide 53, continues into guide 5. These three entries follow the last
			// three lists as the list grows, while the fixed entries 0 to 9 stay tied to the first
			// guides.
			guideCompleteConvertor[guideDatas.Count-3] = 5;
		}
	}
}
