/*
 * Plays the UIClick sound through Master Audio whenever the focused UI element on this object
 * receives a submit event.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI
{

	public class GUISounds : MonoBehaviour, ISubmitHandler
	{

		// Triggered on Submit (ENTER) key pressed when UI element is in focused
		public void OnSubmit(BaseEventData eventData)
		{
			MasterAudio.PlaySound("UIClick");
		}

	}
}
