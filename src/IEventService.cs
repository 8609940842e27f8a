using System.Collections.Generic;

using UnityEngine;

using SimpleJson;

using TileData = TileTypeData.TileData;
using TileType = TileTypeData.TileType;

using catchBallType = ChallangeBallTemplate.catchBallType;
using propertyType = ChallangeBallTemplate.Propertytype;

using leisureData = DailyTask.LeisureData;

using target = DailyTask.Target;
using backFunction = DailyTask.BackFunction;
using SimpleJson.Reflection;
using System.Security.Cryptography;
using status = EventInfo.EventStatus;
using challangeBallId = ChallangeBallTemplate.ChallangeBallId;
using TaskTargetData = DailyTask.TaskTarget;
using DailyTarget = DailyTask.Target;
using LoaclDateTimes = EventInfo.LocalDateTime;
using bgmPath = GameModeBackground.bgmPath;
using systemressatisfy = GameConst.SystemRessatisfy;
using vipType = UserVipInfo.vipType;
using taskIsCompleted = DailyTask.TaskIsCompleted;
using RankType = EventInfo.RankType;
using HttpGetType = EventService.HttpGetType;

/// <summary>
/// Event data is loaded by LoadAllEventInfo and read by GetAllEventInfo as separate steps.
/// </summary>
public interface IEventService{

	void LoadAllEventInfo();


	IList<EventInfo> GetAllEventInfo();


   
    /// <summary>
    /// Rank is looked up per account openId and per event.
    /// </summary>
    NearByRank GetRank(string openId, int eventId);
}
