using System.Collections.Generic;

/// <summary>
/// A save pack that keeps no binary data and has nothing to do before saving.
/// </summary>
public abstract class SavePack : ISavePack
{
    public abstract void AfterLoad();
}
