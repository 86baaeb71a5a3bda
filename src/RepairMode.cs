/// <summary>
/// The repair mode, in which clicks repair broken things instead of using them.
/// </summary>
public class RepairMode : Singleton<RepairMode>
{
    public bool IsActive { get; set; }
}
