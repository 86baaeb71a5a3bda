/*
 * A piece of the environment GUI that stays over an object of the world: each frame it moves to
 * the screen point of its target plus an offset.
 */
using UnityEngine;

namespace CS.GUI
{
    public class EGUIMarker : MonoBehaviour
    {
        [Header("Marker")]
        [SerializeField] private GameObject target;
        [SerializeField] private Vector3 offset;

        public void Attach(GameObject target, Vector3 offset)
        {
            this.target = target;
            this.offset = offset;
        }

        protected virtual void Update()
        {
            if (target == null || Camera.main == null)
            {
                return;
            }

            transform.position = Camera.main.WorldToScreenPoint(target.transform.position + offset);
        }
    }
}
