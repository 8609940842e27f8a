/*
 * Base for choosing the next pattern by name: container mode finds the scene GameObject with that
 * name, and data mode asks the player's levelManager for sea level data under it.
 */
using UnityEngine;

public abstract class PatternSelector : MonoBehaviour
{
    protected abstract string GetNormalPattern();

    public virtual GameObject getNextPatternObject()
    {
        string level = GetNormalPattern();
        GameObject ret = GameObject.Find(level);
        return ret;
    }

    public virtual PatternNodeDatalevelDataSwitch getNextPatternObjectData()
    {
        string level = GetNormalPattern();
        return Player.sharedPlayer().levelManager.GetCurrentLevelDataForSea(level);
    }
}
