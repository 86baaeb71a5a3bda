/*
 * The cutting machine.
 */
namespace Pizza
{
    public class CutterMachine : Tool
    {
    }
}
