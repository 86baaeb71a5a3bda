using System.Collections.Generic;

/// <summary>
/// What one saveable keeps in a save; it restores its owner after the save is loaded.
/// </summary>
public interface ISavePack
{
    void AfterLoad();
}
