/*
 * Content drawn apart from the element it belongs to (on another layer of the screen) that
 * follows that element's position every frame.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIContentMover : MonoBehaviour
    {
        public Transform realParent;

        private void LateUpdate()
        {
            if (realParent != null)
            {
                transform.position = realParent.position;
            }
        }
    }
}
