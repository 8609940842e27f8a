/*
 * Contract for the new-player guide: the current guide index and step, the last index, a recycle
 * list, a home count, and first-time flags for features. Index and step move together, as callers
 * set an index and then a step within it.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;


public interface IGuideService
{
	void InitializeFreshmenGuide ();

	void SetGuideIndex(int index);

	int GetGuideIndex();

	int GetGuideStep();

	void SetGuideStep(int stepIndex);

	void SetGuideStepToNext();


	void SetLastGuideIndex(int index);

	int GetLastGuideIndex();

	int GetGuideLength();
		
	List<string> GetRecycleList();

	void AddRecycleList(int index);

	void RemoveRecycleList(int index);

	int GetGuideIndexLength(int index);

	/// <summary>
	/// Takes string indices, while AddRecycleList and RemoveRecycleList take ints and
	/// GetRecycleList returns strings.
	/// </summary>
	void ActiveRecycle(string[] idx);

	int GetHomeCount();

	void SetHomeCount(int i);



	bool GetIsFirstFly();
	void SetIsFirstFly(bool isFirstFly);

	bool GetIsFirstAelly();
	void SetIsFirstAelly(bool isFrist);

	bool GetIsFirstEvent();
	void SetIsFirstEvent(bool isFrist);

    bool GetIsFirstEventMarket();
    void SetIsFirstEventMarket(bool isFirst);

	bool GetIsFirstPet();
	void SetIsFirstPet(bool isFrist);

	bool GetIsFirstTail();
	void SetIsFirstTail(bool isFrist);

	bool GetIsFirstTool();
	void SetIsFirstTool(bool isFrist);

	bool GetIsFirstLigtGuide(int index);

	void SetIsFirstLigtGuide(int index);






    GuideStepData GetGuideStepFingerMoveData ();
}
