using System;

/// <summary>
/// The answer to a save-data upload (OnSaveDataUpLoad).
/// </summary>
[Serializable]
public class SaveDataUpLoadResponse : Serializable
{
}
