// Stand-in for Behavior Designer's runtime (BehaviorDesigner.Runtime), which is not available here:
// the game imports the namespace in a tool that uses none of it.
namespace BehaviorDesigner.Runtime
{
    public class Behavior : UnityEngine.MonoBehaviour
    {
    }
}
