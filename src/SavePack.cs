using System.Collections.Generic;

/// <summary>
/// A save pack that keeps no binary data and has nothing to do before saving.
/// </summary>
public abstract class SavePack : ISavePack
{
    public abstract void AfterLoad();

    public virtual void BeforeSave()
    {
    }

    public virtual bool BinaryData(out int id, out byte[] data)
    {
        id = int.MinValue;
        data = null;
        return false;
    }

    public virtual void DeserializeBinary(Dictionary<int, byte[]> data)
    {
    }
}
