/*
 * Ignores GetNormalPattern and takes the pattern from the levelManager's current level instead.
 */
using UnityEngine;

public class RoadBlockSelector : PatternSelector
{
/// <summary>
/// Appended to the current level name in container mode, and passed alone to GetCurrentLevelData in
/// data mode.
/// </summary>
public  string suffix = string.Empty;
    protected override string GetNormalPattern()
    {
        return null;
    }

    public override GameObject getNextPatternObject()
    {
        Debug.Log("roadb select " + Player.sharedPlayer().levelManager.GetCurrentLevel() + suffix);
        return GameObject.Find(Player.sharedPlayer().levelManager.GetCurrentLevel() + suffix);
    }
    public override PatternNodeDatalevelDataSwitch getNextPatternObjectData()
    {
        return Player.sharedPlayer().levelManager.GetCurrentLevelData(suffix);
    }
}
