/*
 * The environment GUI: the canvas that holds the markers kept over objects of the world.
 */
using UnityEngine;

namespace CS.GUI
{
    public class EnviroGUI : TemporalSingleton<EnviroGUI>
    {
        [SerializeField] private Transform markersParent;

        public T AddMarker<T>(T prefab, GameObject target, Vector3 offset) where T : EGUIMarker
        {
            T marker = Instantiate(prefab, markersParent);
            marker.Attach(target, offset);
            return marker;
        }
    }
}
