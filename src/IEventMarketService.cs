/*
 * Contract returning the goods offered for exchange in the event market.
 */
using System.Collections.Generic;
using UnityEngine;
public interface IEventMarketService{
    List<EventMarketGood> GetExchangeItems();
}
