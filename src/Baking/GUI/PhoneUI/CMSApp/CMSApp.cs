/*
 * The phone's CMS app namespace, which the bain-marie info imports; none of its types is used yet.
 */
namespace Baking.GUI.PhoneUI.CMSApp
{
}
