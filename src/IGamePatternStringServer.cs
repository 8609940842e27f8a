/*
 * Contract that reads pattern and level map data, then answers lookups by index, name or level.
 * The two IsInit getters let callers check load state before those lookups.
 */
using System.Collections.Generic;
using UnityEngine;





//对于读取游戏里边所有的levelmap算法下面的需要的配置的数据解析。
public interface IGamePatternStringServer
{

	//在这边读取需要的数据
	void ReadGamePatternDatas();

	string GetObjectedNameWithIndex(int indexId);

	void ReadLevelMapDetailData();

	ObjectPatternData GetLevelMapDetailData();

	bool GetallStringDataIsinit();

	bool GetlevelMapDataIsInit();

	void ReadPatternObjectData(string levelMapName);

	List<int> GetPatternChilds(string levelPatternName);

	PatternNodeDatalevelDataSwitch GetpatternNodeDatalevelMager(string levelname);

	bool CheackEventLevelIsContainsInLevelMap(string eventMapData);
    
}
