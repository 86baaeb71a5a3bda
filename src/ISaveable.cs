/// <summary>
/// A thing that registers with SaveLoadManager and hands it a save pack of its state.
/// </summary>
public interface ISaveable
{
    ISavePack SaveYourself();
}
