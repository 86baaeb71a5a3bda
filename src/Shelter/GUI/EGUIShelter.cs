/*
 * Creates a plant pot's progress marker through the environment GUI, attached to the pot at a
 * fixed offset, then binds the marker to that pot.
 */
using CS.GUI;
using Shelter.Farm;
using UnityEngine;
using WIUtils;

namespace Shelter.GUI
{
	public class EGUIShelter : TemporalSingleton<EGUIShelter>
	{
		[SerializeField] private EGUIPlantPotMarker plantPotMarkerPrefab;
		[SerializeField] private Vector3 plantPotMarkerOffset;

		public void SpawnMarker(PlantPot plantPot)
		{
			var marker = EnviroGUI.Me.AddMarker(plantPotMarkerPrefab, plantPot.gameObject, plantPotMarkerOffset);
			marker.Setup(plantPot);
		}
	}
}
