/*
 * A group of photo mode control hints, shown for the control schemes it lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI
{
    public class GUIPhotoModeTutorialLabelCategory : MonoBehaviour
    {
        public List<PhotoModeControlsScheme> schemes = new List<PhotoModeControlsScheme>();
    }
}
