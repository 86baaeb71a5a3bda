/// <summary>
/// A piece of the interface that sets itself up once.
/// </summary>
public interface IGUIInitializable
{
}
