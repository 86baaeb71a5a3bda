/// <summary>
/// The save of a plain movable object; objects with a state of their own add it.
/// </summary>
[System.Serializable]
public class DummySave : ToolSave
{
}
