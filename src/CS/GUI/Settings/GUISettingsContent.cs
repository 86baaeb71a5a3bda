/*
 * A page of the settings window: it sets itself up the first time it is shown and saves on demand.
 */
using UnityEngine;

namespace CS.GUI.Settings
{
    public class GUISettingsContent : MonoBehaviour
    {
        private bool viewInitialized;

        protected virtual void Start()
        {
            if (!viewInitialized)
            {
                viewInitialized = true;
                InitView();
            }
        }

        protected virtual void InitView()
        {
        }

        protected virtual void Update()
        {
        }

        /// <summary>Pages that keep their changes at once have nothing more to save.</summary>
        public virtual void Save()
        {
        }
    }
}
