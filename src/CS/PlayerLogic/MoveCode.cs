namespace CS.PlayerLogic
{
    /// <summary>
    /// Why a move of a movable to a spawn point is allowed or refused.
    /// </summary>
    public enum MoveCode
    {
        Ok,
        SpawnPoint_Destination_Null,
        SpawnPoint_FreeSpace,
        SpawnPoint_UniqueId_BLOCKED,
        SpawnPoint_UniqueId_NOT_ALLOWED,
        SpawnPoint_Destination,
        SpawnPoint_Function,
    }
}
