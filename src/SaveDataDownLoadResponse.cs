using System;

/// <summary>
/// The answer to a save-data download (OnSaveDataDownLoad).
/// </summary>
[Serializable]
public class SaveDataDownLoadResponse : Serializable
{
}
