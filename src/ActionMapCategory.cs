using System;

/// <summary>
/// An action with the name of the map category it belongs to.
/// </summary>
[Serializable]
public class ActionMapCategory
{
    public string ActionName;
    public string CategoryName;
}
