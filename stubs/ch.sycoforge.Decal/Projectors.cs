// Stand-in for Easy Decal's projector namespaces (ch.sycoforge.Decal, not available here): the game's
// files import them, and nothing of them is called; each namespace holds one empty marker type so
// that it exists.
namespace ch.sycoforge.Decal.Projectors.Geometric
{
    public static class GeometricProjectors
    {
    }
}

namespace ch.sycoforge.Decal.Projectors.Geometry
{
    public static class ProjectorGeometry
    {
    }
}
