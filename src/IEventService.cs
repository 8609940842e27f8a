/*
 * Contract to load and list event info and fetch a user's nearby rank.
 */
using System.Collections.Generic;

using UnityEngine;





using System.Security.Cryptography;

public interface IEventService{

	void LoadAllEventInfo();


	IList<EventInfo> GetAllEventInfo();


   
    NearByRank GetRank(string openId, int eventId);
}
