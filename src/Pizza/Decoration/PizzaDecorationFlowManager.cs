/*
 * Runs decorating at the kitchen's decoration spots. Accept, aimed at a spot, takes the player
 * there (the camera looks down on it); a right click leaves. At a spot, what lies under the cursor
 * is shown in the decoration window's hover panel, and a left click on a provider (a bain-marie, a
 * sauce pot, the rolling pin) takes it into the hand and switches on its tool.
 */
using System;
using System.Collections.Generic;
using CS.GUI;
using Pizza.GUI;
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationFlowManager : MonoBehaviour
    {
        [SerializeField] private List<PizzaDecorationSpot> decorationSpots = new List<PizzaDecorationSpot>();
        [SerializeField] private PizzaDecorationViewController pizzaDecorationViewController;

        private Vector3 cameraPosition;
        private Quaternion cameraRotation;

        public List<PizzaDecorationSpot> DecorationSpots => decorationSpots;
        public PizzaDecorationViewController PizzaDecorationViewController => pizzaDecorationViewController;
        public PizzaDecorationSpot CurrentSpot { get; private set; }

        /// <summary>The view the player decorates in, while at a spot.</summary>
        public object CurrentDecorationView => CurrentSpot != null ? pizzaDecorationViewController : null;

        public event Action<PizzaDecorationSpot> DecorationSpotEntered;
        public event Action<PizzaDecorationSpot> DecorationSpotExit;
        public event Action<IPizzaDecorationInputProvider> CurrentInputProviderSet;

        private void Update()
        {
            Camera camera = Camera.main;
            if (camera == null || GameManager.Paused)
            {
                return;
            }

            if (CurrentSpot == null)
            {
                if (Game.Input.Accept.GetButtonDown()
                    && Physics.Raycast(camera.transform.position, camera.transform.forward, out RaycastHit hit, 5f)
                    && hit.collider.GetComponentInParent<PizzaDecorationSpot>() is PizzaDecorationSpot spot)
                {
                    EnterSpot(spot, camera);
                }

                return;
            }

            if (Game.Input.RightClick.GetButtonDown())
            {
                ExitSpot(camera);
                return;
            }

            Vector3 cursor = GUIKitchen.Me.WorldSpaceVirtualCursor.transform.position;
            Physics.Raycast(camera.ScreenPointToRay(cursor), out RaycastHit pointed, 10f);
            var window = GUIKitchen.Me.GetComponentInChildren<PizzaDecorateWindow>(true);
            if (pointed.collider != null && pointed.collider.GetComponentInParent<IUIPizzaDecorateElement>() is IUIPizzaDecorateElement element)
            {
                window.Hover(element);
            }
            else
            {
                window.HideHover();
            }

            if (Game.Input.LeftClick.GetButtonDown()
                && pointed.collider != null
                && pointed.collider.GetComponentInParent<IPizzaDecorationInputProvider>() is IPizzaDecorationInputProvider provider)
            {
                CurrentInputProviderSet?.Invoke(provider);
                pizzaDecorationViewController.SetInputProvider(provider, camera.transform.position);
            }
        }

        private void EnterSpot(PizzaDecorationSpot spot, Camera camera)
        {
            CurrentSpot = spot;
            cameraPosition = camera.transform.position;
            cameraRotation = camera.transform.rotation;
            camera.transform.SetPositionAndRotation(spot.CameraPoint.position, spot.CameraPoint.rotation);
            GUIKitchen.Me.WorldSpaceVirtualCursor.SetPosition(new Vector3(Screen.width / 2f, Screen.height / 2f));
            DecorationSpotEntered?.Invoke(spot);
        }

        private void ExitSpot(Camera camera)
        {
            pizzaDecorationViewController.ClearInputSystem();
            var spot = CurrentSpot;
            CurrentSpot = null;
            camera.transform.SetPositionAndRotation(cameraPosition, cameraRotation);
            DecorationSpotExit?.Invoke(spot);
        }
    }
}
