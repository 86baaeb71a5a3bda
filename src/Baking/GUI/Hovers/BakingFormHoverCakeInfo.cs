/*
 * The cake info of a baking form's hover: the container hover's cake info, with the count of
 * filled slots as its slices.
 */
namespace Baking.GUI.Hovers
{
    public class BakingFormHoverCakeInfo : ContainerHoverCakeInfo
    {
    }
}
