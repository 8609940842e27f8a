/*
 * Builds an in-memory list of three EventInfo records from fixed values and hands that list out.
 * It also returns an empty nearby-rank result. LoadAllEventInfo must run before GetAllEventInfo,
 * because the list field stays null until then. While loading, the fields eventInfo, elmp, efrp
 * and ep hold the object currently being filled. Each loop pass assigns a new instance before
 * filling it, so entries already added are untouched by later passes. Every event gets four
 * landmark entries with two prizes each and four rank bands with two prizes each.
 */
using System;
using System.Collections.Generic;
//测试数据
public class EventService : IEventService
{
    //eventinfo
    private EventInfo eventInfo;
    //EventLandMarkPrize
    private EventLandMarkPrize elmp;
    //EventFinalRankPrize
    private EventFinalRankPrize efrp;
    //EventPrize
    private EventPrize ep;
    //Rank
    public EventRank er;

    /// <summary>
    /// Holds the result of the latest GetRank call; each call replaces it with a new object.
    /// </summary>
    private NearByRank nbr;
    //所有event存储结构
    private IList<EventInfo> test;


    public EventService()
    {


    }
    public static string DAILY_PUSH_KEY = "DAILY_PUSH_KEY";
    /// <summary>
    /// Creates a new list on every call, so calling it again replaces the earlier events instead of
    /// appending to them. Event ids come from 100000 + i, giving 100000, 100001 and 100002.
    /// </summary>
    public void LoadAllEventInfo()
    {
        test = new List<EventInfo>();
        for (int i = 0; i < 3; i++) {
            eventInfo = new EventInfo();
            eventInfo.markType = "0";
            eventInfo.eventFinalRankPrize = new List<EventFinalRankPrize>();
            eventInfo.eventLandMarkPrize = new List<EventLandMarkPrize>();
            eventInfo.eventId = 100000 + i;
            //测试用，i的不同代表这不同种类活动
            if (i == 0)
            {
                eventInfo.name = "萝莉疯狂卖萌";
                eventInfo.desc = "卖萌比赛";
                eventInfo.eventType = 0;//活动类型

                eventInfo.startDate = new DateTime(1999,1,1,18,0,0);//活动开始时间
                eventInfo.endDate = new DateTime(1999, 1, 1, 0, 0, 0);//活动结束时间
                eventInfo.dailyStartTimeHhour = 0;
                eventInfo.dailyStartTimeMinute = 0;
                eventInfo.dailyEndTimeHour = 23;
                eventInfo.dailyEndTimeMinute = 59;
                eventInfo.eventBackGroundName = "saishiliebiao5_kuanghuanpaidui";
                eventInfo.limitType = 0;
                eventInfo.limitCount = 5;
                //以下为增益宠物数据，目前由于只有9号女Card，因此均设置为9号女Card，和满足条件2.3倍数据
                eventInfo.scoreMutipleCharacterId0 = 9;
                // The five bonus slots are separate numbered members rather than an array, so each
                // id and multiplier pair must be assigned on its own. Every slot here gets the
                // same id and multiplier.
                eventInfo.characterScoreMutiple0 = 2.3f;
                eventInfo.scoreMutipleCharacterId1 = 9;
                eventInfo.characterScoreMutiple1 = 2.3f;
                eventInfo.scoreMutipleCharacterId2 = 9;
                eventInfo.characterScoreMutiple2 = 2.3f;
                eventInfo.scoreMutipleCharacterId3 = 9;
                eventInfo.characterScoreMutiple3 = 2.3f;
                eventInfo.scoreMutipleCharacterId4 = 9;
                eventInfo.characterScoreMutiple4 = 2.3f;
                eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
                eventInfo.activeType = 0;
                // lvMap holds newline-separated entries of three space-separated tokens each; all
                // three events use the same string.
                eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
            }
            else if (i == 1) {
                eventInfo.name = "乌龟极速狂飙";
                eventInfo.desc = "跳跃比赛";
                eventInfo.eventType = 1;//活动类型
                eventInfo.startDate = new DateTime(1999, 1, 1, 0, 0, 0);
                eventInfo.endDate = new DateTime(1999, 1, 1, 0, 0, 0);//活动结束时间
                eventInfo.dailyStartTimeHhour = 18;
                eventInfo.dailyStartTimeMinute = 0;
                eventInfo.dailyEndTimeHour = 24;
                eventInfo.dailyEndTimeMinute = 0;
                eventInfo.eventBackGroundName = "saishiliebiao5_zi";
                eventInfo.limitType = 1;
                eventInfo.limitCount = 1;
                //以下为增益宠物数据，目前由于只有9号女Card，因此均设置为9号女Card，和满足条件2.3倍数据
                eventInfo.scoreMutipleCharacterId0 = 9;
                eventInfo.characterScoreMutiple0 = 2.3f;
                eventInfo.scoreMutipleCharacterId1 = 9;
                eventInfo.characterScoreMutiple1 = 2.3f;
                eventInfo.scoreMutipleCharacterId2 = 9;
                eventInfo.characterScoreMutiple2 = 2.3f;
                eventInfo.scoreMutipleCharacterId3 = 9;
                eventInfo.characterScoreMutiple3 = 2.3f;
                eventInfo.scoreMutipleCharacterId4 = 9;
                eventInfo.characterScoreMutiple4 = 2.3f;
                eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
                eventInfo.activeType = 0;
                eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
            }
        else if (i == 2){
                eventInfo.name = "河豚超级爆炸";
                eventInfo.desc = "吃金币比赛";
                eventInfo.eventType = 2;//活动类型
                eventInfo.startDate = new DateTime(2015, 3, 15, 0, 0, 0);
                eventInfo.endDate = new DateTime(2015, 4, 25, 0, 0, 0);//活动结束时间
                eventInfo.dailyStartTimeHhour = 0;
                eventInfo.dailyStartTimeMinute = 0;
                eventInfo.dailyEndTimeHour = 23;
                eventInfo.dailyEndTimeMinute = 59;
                eventInfo.eventBackGroundName = "saishiliebiao5_hui";
                eventInfo.limitType = 0;
                eventInfo.limitCount = 5;
                //以下为增益宠物数据，目前由于只有9号女Card，因此均设置为9号女Card，和满足条件2.3倍数据
                eventInfo.scoreMutipleCharacterId0 = 9;
                eventInfo.characterScoreMutiple0 = 2.3f;
                eventInfo.scoreMutipleCharacterId1 = 9;
                eventInfo.characterScoreMutiple1 = 2.3f;
                eventInfo.scoreMutipleCharacterId2 = 9;
                eventInfo.characterScoreMutiple2 = 2.3f;
                eventInfo.scoreMutipleCharacterId3 = 9;
                eventInfo.characterScoreMutiple3 = 2.3f;
                eventInfo.scoreMutipleCharacterId4 = 9;
                eventInfo.characterScoreMutiple4 = 2.3f;
                eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
                eventInfo.activeType = 0;
                eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
            }else if (i == 3){
                eventInfo.name = "鲨鱼血战到底";
                eventInfo.desc = "打水漂比赛";
                eventInfo.eventType = 2;//活动类型
                eventInfo.startDate = new DateTime(2015, 7, 1, 0, 0, 0);
                eventInfo.endDate = new DateTime(2014, 7, 31, 0, 0, 0);//活动结束时间
                eventInfo.dailyStartTimeHhour = 18;
                eventInfo.dailyStartTimeMinute = 0;
                eventInfo.dailyEndTimeHour = 20;
                eventInfo.dailyEndTimeMinute = 0;
                eventInfo.eventBackGroundName = "saishiliebiao5_hui";
                eventInfo.limitType = 2;
                eventInfo.limitCount = 15;
                //以下为增益宠物数据，目前由于只有9号女Card，因此均设置为9号女Card，和满足条件2.3倍数据
                eventInfo.scoreMutipleCharacterId0 = 9;
                eventInfo.characterScoreMutiple0 = 2.3f;
                eventInfo.scoreMutipleCharacterId1 = 9;
                eventInfo.characterScoreMutiple1 = 2.3f;
                eventInfo.scoreMutipleCharacterId2 = 9;
                eventInfo.characterScoreMutiple2 = 2.3f;
                eventInfo.scoreMutipleCharacterId3 = 9;
                eventInfo.characterScoreMutiple3 = 2.3f;
                eventInfo.scoreMutipleCharacterId4 = 9;
                eventInfo.characterScoreMutiple4 = 2.3f;
                eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
                eventInfo.activeType = 0;
                eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
            }
            //每个活动中的成就赋值
            for (int j = 0; j < 4; j++)
            {
                // A new EventLandMarkPrize per pass keeps the four landmarks as separate objects;
                // eventId is copied from the event being built.
                elmp = new EventLandMarkPrize();
                elmp.markPrize = new List<EventPrize>();
                elmp.eventId = eventInfo.eventId;
                //每个成就中的奖励

                for (int m = 1; m < 3; m++)
                {
                    // The amount is (2 - m) * 100 * (1 + j) + (j + 1) * 10. For m = 1 both terms
                    // count: j = 0 gives 110, and j = 3 gives 100 + 300 + 40 = 440. For m = 2 the
                    // first term is zero, leaving 10, 20, 30, 40 for j = 0..3. The first argument
                    // alternates between "d010" for even j and "d011" for odd j.
                    ep = new EventPrize("d01" + (j % 2), (2 - m) * 100 + (2 - m) * j * 100 + (j + 1) * 10);//奖励类型，需要读取英文，和奖励数值
                    ep.type = "b004";
                    elmp.markPrize.Add(ep);
                }

                // Thresholds rise in steps of 25: 25, 50, 75 and 100 for j = 0..3.
                elmp.markCount = (j + 1) * 25;
                eventInfo.eventLandMarkPrize.Add(elmp);
            }
            //每个活动中的排名赋值
            for (int p = 0; p < 4; p++)
            {
                efrp = new EventFinalRankPrize();
                efrp.eventId = eventInfo.eventId;
                // Bands are contiguous and ten wide: p = 0..3 gives ranks 1-10, 11-20, 21-30 and
                // 31-40, so no band covers a rank beyond 40.
                efrp.rankStart = (p * 10) + 1;
                efrp.rankEnd = (p+1)*10;
                efrp.rankPrize = new List<EventPrize>();
                efrp.eventId = i;
                //每个排名阶段的奖励

                EventPrize ep1 = new EventPrize("b001", (4-p)*1000);
                // Amounts fall as p rises: "b001" gives 4000, 3000, 2000, 1000 and "b000" gives
                // 80, 60, 40, 20 for p = 0..3.
                efrp.rankPrize.Add(ep1);
                EventPrize ep2 = new EventPrize("b000", (4 - p) * 20);
                efrp.rankPrize.Add(ep2);

                eventInfo.eventFinalRankPrize.Add(efrp);
            }
            //添加到集合中
            test.Add(eventInfo);
        }
    }


    /// <summary>
    /// Returns the list field itself, not a copy, so callers share the same EventInfo objects. The
    /// result is null if LoadAllEventInfo has not run.
    /// </summary>
    public IList<EventInfo> GetAllEventInfo()
    {
        return test;
    }


    /// <summary>
    /// Each call replaces nbr with a fresh NearByRank whose higher and lower lists are empty. Its
    /// userSelf already has team, user and user.stats allocated, so callers can walk down to stats
    /// without null checks at those levels. The result is built the same way for any openId and
    /// eventId.
    /// </summary>
    public NearByRank GetRank(string openId, int eventId)
    {
        nbr = new NearByRank();
        nbr.higherRanks = new List<EventRank>();
        nbr.lowerRanks = new List<EventRank>();
        nbr.userSelf = new EventRank();
        nbr.userSelf.team = new List<TeamMember>();
        nbr.userSelf.user = new User();
        nbr.userSelf.user.stats = new Stats();
        return nbr;
    }

}
