/// <summary>
/// Marks a kitchen object that takes part in the context actions (picking, using one thing on
/// another).
/// </summary>
public class ContextObjectData : UnityEngine.MonoBehaviour
{
}
