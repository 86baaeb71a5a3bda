namespace CS.GUI
{
    /// <summary>The orders a grid of entries can be sorted in.</summary>
    public enum GenericGridContentSortType
    {
        DateNewest,
        DateOldest,
        NameAscending,
        NameDescending,
    }
}
