namespace CS.PlayerLogic
{
    /// <summary>
    /// Runs once a move of a movable to its spawn point has ended.
    /// </summary>
    public delegate void OnMoveEndCallback();
}
