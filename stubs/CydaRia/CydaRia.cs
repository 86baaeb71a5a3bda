// Stand-in for the CydaRia namespace (outside code, not available here): the pizza phone's recipes
// list imports it, and nothing of it is called; it holds one empty marker type so that it exists.
namespace CydaRia
{
    public static class CydaRiaMarker
    {
    }
}
