/*
 * Moves a virtual cursor rect with gamepad or movement axes, clamped to the resolution supplied in
 * Init. Each frame it feeds its screen position to a FakeCanvasPointer so canvas UI reacts to it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CS.GUI;

namespace CS.GUI
{
    public class WorldSpaceVirtualCursor : GUIVirtualCursor
    {
        [SerializeField] private Transform cursorImageTransform;

        public bool screenSpace;
        public bool movementAxis; // default to LOOK but sometimes needs to be relative to camera view.

        /// <summary>
        /// Must run before use: without a resolution getter the cursor never moves and centres at
        /// (0, 0). A fake cursor keeps working but hides its image.
        /// </summary>
        public virtual void Init(GraphicRaycaster raycaster, Func<Vector2> resolutionGetter, Func<bool> lockCondition = null, bool isFake = false)
        {
            this.raycaster = raycaster;
            this.resolutionGetter = resolutionGetter;
            this.lockCondition = lockCondition;

            pointer = new FakeCanvasPointer(raycaster);

            if (isFake)
            {
                cursorImageTransform.gameObject.SetActive(false);
            }
            else
            {
                cursorImageTransform.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// In screen-space mode the transform position is already in screen coordinates; otherwise
        /// it is projected through the main camera.
        /// </summary>
        public override Vector2 GetPositionOnScreen() => screenSpace ? transform.position : Camera.main.WorldToScreenPoint(transform.position);

        protected override void Start()
        {
            rekt = GetComponent<RectTransform>();
        }

        protected override void Update()
        {
            if (lockCondition != null && lockCondition())
                return;

            if (resolutionGetter != null)
            {
                Vector2 position = rekt.anchoredPosition;
                // Adds 7.5 units per frame for each unit of axis input, scaled by sensitivity;
                // movementAxis selects the movement axes instead of the camera axes.
                position += (movementAxis ? new Vector2(Game.Input.MoveHorizontal.GetAxis(), Game.Input.MoveVertical.GetAxis()) : new Vector2(Game.Input.CameraHorizontal.GetAxis(), Game.Input.CameraVertical.GetAxis())) * 7.5f * CustomSensitivityMultiplier;

                // Anchored at the top-left, so y runs negative downward. At 1920x1080, x stays
                // within 0..1890 and y within -1050..0, keeping 30 pixels clear of the right and
                // bottom edges.
                position.x = Mathf.Clamp(position.x, 0, resolutionGetter().x - 30);
                position.y = Mathf.Clamp(position.y, -resolutionGetter().y + 30, 0);
                rekt.anchoredPosition = position;
            }
            pointer?.Update(GetPositionOnScreen());
        }

        public override void ShowAtCenter()
        {
            Show();
            ResetToCenter();
        }

        public void ResetToCenter()
        {
            if (resolutionGetter != null)
            {
                // The centre in the same top-left frame, for example (960, -540) at 1920x1080.
                rekt.anchoredPosition = new Vector2(resolutionGetter().x / 2, -resolutionGetter().y / 2);
            }
            else
            {
                rekt.anchoredPosition = new Vector2(0, 0);
            }
        }

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// Invokes the getter without a null check, so Init must have supplied one.
        /// </summary>
        public Vector2 Resolution => new Vector2(resolutionGetter().x, resolutionGetter().y);
    }
}
