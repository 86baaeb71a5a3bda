/// <summary>
/// A thing that belongs to a tool (a stand, a container) while it lies in one of its slots.
/// </summary>
public interface IOwnerable
{
    Tool Owner { get; set; }
}
