/// <summary>
/// A thing that registers with SaveLoadManager and hands it a save pack of its state.
/// </summary>
public interface ISaveable
{
    /// <summary>Things of a higher priority are saved, and so loaded, first.</summary>
    int SavePriority { get; }
    ISavePack SaveYourself();
}
