/*
 * Namespaces that the handbook's recipe details imports, whose code is not part of this project.
 */
namespace shelterV3UI
{
}

namespace BrabeFen.Utils
{
}
