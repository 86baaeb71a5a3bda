/*
 * Lets the 0 key show or hide the main menu canvas, but only outside gameplay and while the load
 * screen object is inactive.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Rewired;
using CS.GUI.ScreenUI;
using CS.GUI.TV;

namespace CS.GUI
{
    public class GUIToggleOnOff : MonoBehaviour
    {
		[SerializeField] private GameObject _loadGUI;

		private Canvas _mainGUI;

		private void Start()
		{
			_mainGUI = GUIMenu.Me.MainMenuUI.GetComponent<Canvas>();
		}

        void Update()
        {
			if (Input.GetKeyDown(KeyCode.Alpha0))
				if (_mainGUI != null && !GameManager.DuringGame && !_loadGUI.activeSelf)
				{
					// If the canvas object is inactive it is activated and enabled; otherwise only
					// the Canvas component is toggled, and the object stays active.
					if (!_mainGUI.gameObject.activeSelf)
					{
						_mainGUI.gameObject.SetActive(!_mainGUI.gameObject.activeSelf);
						_mainGUI.enabled = _mainGUI.gameObject.activeSelf;
					}
					else
					{
						_mainGUI.enabled = !_mainGUI.enabled;
					}
				}
		}

        
	}
}
