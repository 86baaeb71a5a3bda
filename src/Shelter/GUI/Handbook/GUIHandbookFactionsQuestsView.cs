/*
 * A handbook view that adds nothing to its base view.
 */
using CS.GUI;
using UnityEngine;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookFactionsQuestsView : GUIHandbookViewBase
	{
	}
}
