using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using marketType = EventMarketData.MarketType;
public interface IEventMarketService{
    /// <summary>
    /// Returns a concrete List rather than IList.
    /// </summary>
    List<EventMarketGood> GetExchangeItems();
}
