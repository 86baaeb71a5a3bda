using System.Collections.Generic;

/// <summary>
/// What one saveable keeps in a save; it restores its owner after the save is loaded.
/// </summary>
public interface ISavePack
{
    void AfterLoad();
    void BeforeSave();
    bool BinaryData(out int id, out byte[] data);
    void DeserializeBinary(Dictionary<int, byte[]> data);
}
