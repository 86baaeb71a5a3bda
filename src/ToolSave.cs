/// <summary>
/// The save of a movable tool: where it stands and the slot it lies in.
/// </summary>
[System.Serializable]
public class ToolSave : MovableSave
{
}
