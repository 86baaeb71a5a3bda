// Stand-in for Rewired's ReInput (the Rewired input library, not available here): the entry point
// to the players' input. Its members come with the game's input code.
namespace Rewired
{
    public static class ReInput
    {
    }
}
