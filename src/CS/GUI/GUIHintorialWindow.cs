/*
 * Tip pop-up fed by the Hintorial singleton: Init registers ReceiveArgs for each tip type, and
 * every incoming tip is queued. A tip opens only when no window is active and photo mode is off,
 * and opening it pauses game time. Closing shows the next queued tip straight away and keeps time
 * paused; time is unpaused only once the queue is empty. The frame numbers of opening and closing
 * are recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LanleTix;


namespace CS.GUI
{

	public class GUIHintorialWindow : GUIGenericWindow, IFrameCountingWindow
	{
    [SerializeField] private RectTransform rekt;
    [SerializeField] AutoLocalizedTextMeshProUGUI titleText;
    [SerializeField] AutoLocalizedTextMeshProUGUI contentText;
    [SerializeField] Button closeButton;
    [SerializeField] Image _image;
		public Sprite startSprite;

		public int OpeningFrameNumber { get; private set; }

		public int ClosingFrameNumber { get; private set; }

		public Sprite Sprite
    {
        get
        {
            return _image.sprite;
        }
        set
        {
            _image.sprite = value;
            // A null sprite hides the image; otherwise the height follows the sprite's aspect
            // ratio at the layout's preferred width, so a 400 x 200 px sprite at width 300 gets
            // height 150.
            if (_image.sprite == null)
            {
                _image.gameObject.SetActive(false);
            }
            else
            {
                _image.gameObject.SetActive(true);

                Vector2 spriteSizePx = new Vector2(Sprite.bounds.size.x * Sprite.pixelsPerUnit,
                                                    Sprite.bounds.size.y * Sprite.pixelsPerUnit);

                LayoutElement layoutElement = _image.GetComponent<LayoutElement>();
                layoutElement.preferredHeight = layoutElement.preferredWidth * spriteSizePx.y / spriteSizePx.x;
            }
        }
    }

    public string Title
    {
        get
        {
            return titleText.text;
        }
        set
        {
            titleText.text = value;
        }
    }

    public string Description
    {
        get
        {
            return contentText.text;
        }
        set
        {
            contentText.text = value;
        }
    }

    public void PutAt(RectTransform t, Vector2 offset)
    {
        GUIKitchen.Me.SetScaledPositionOfRect(rekt, GUIKitchen.Me.GetScaledPositionOfRect(t) + offset);
    }

    public void PutAt(RectTransform t)
    {
        GUIKitchen.Me.SetScaledPositionOfRect(rekt, GUIKitchen.Me.GetScaledPositionOfRect(t));
    }

    public void PutAtScaledPosition(Vector2 position)
    {
        GUIKitchen.Me.SetScaledPositionOfRect(rekt, position);
    }

    public void PutAtWorldPosition(Vector2 position)
    {
        GUIKitchen.Me.SetScaledPositionOfRect(rekt, position);
    }

    public bool PutAt(GameObject go)
    {
        RectTransform t = go.GetComponent<RectTransform>();
        // Without a RectTransform the window is not moved and false is returned.
        if(t)
        {
            PutAt(t);
            return true;
        }
        return false;
    }

    public bool PutAt(MonoBehaviour behaviour)
    {
        return PutAt(behaviour.gameObject);
    }

    public bool PutAt(Transform t)
    {
        RectTransform rt = t.GetComponent<RectTransform>();
        if(rt)
        {
            PutAt(rt);
            return true;
        }
        return false;
    }

    public void Init()
    {
        Register(HintorialType.Start);

        Register(HintorialType.FirstCash);
        Register(HintorialType.FirstFame);

        Register(HintorialType.FirstPickProduct);
        Register(HintorialType.FirstPickTool);

        Register(HintorialType.RecipeStart);

        Register(HintorialType.Notification);
        Register(HintorialType.NotificationFamilyOrder);
        Register(HintorialType.NotificationBroken);
        Register(HintorialType.NotificationSocial);
        Register(HintorialType.NotificationOrderCancelled);

        Register(HintorialType.FirstFameLevel);

        // Sets the default sprite after registering, so the window starts with startSprite shown.
        Sprite = startSprite;
    }

    void Register(HintorialType type)
    {
        Singleton<Hintorial>.Me.Register(type, ReceiveArgs);
        registered.Add(type);
    }

    void Update()
    {
        // Right click closes the tip only while the close button is interactable.
        if(!closeButton.interactable)
            return;

        if(Game.Input.RightClick.GetButtonDown())
        {
            CloseWindow();
        }
    }

    protected override void OnDestroy()
    {
        // Walks the types recorded by Register and calls Deregister for each, then leaves the
        // list of open windows.
        foreach(HintorialType t in registered)
        {
            Singleton<Hintorial>.Me.Deregister(t, ReceiveArgs);
        }
        base.OnDestroy();
    }

    private Queue<HintorialArgs> queue = new Queue<HintorialArgs>();
    private List<HintorialType> registered = new List<HintorialType>();

    public void TrialUpdate()
    {
        // Opens the first queued tip only when this window is closed and no other window is
        // active; otherwise the tips wait in the queue until CloseWindow drains them or a later
        // call finds the screen free.
        if(queue.Count > 0 && !IsActive && !GUIGenericWindow.AnyWindowActive)
        {
            if(!Singleton<PhotoModeEffects>.Me || !Singleton<PhotoModeEffects>.Me.PhotoModeEnabled)
            {
                Singleton<GameManager>.Me.PauseTime();
                OpenWindow(queue.Dequeue());
            }
        }
    }

    public void ReceiveArgs(HintorialArgs args)
    {
        queue.Enqueue(args);
        TrialUpdate();
    }

    public void OpenWindow(HintorialArgs args)
    {
        Title       = args.title;
        Description = args.description;
        Sprite      = args.spite;
        // Anchors the window to the hinge rect plus offset only when a hinge is given; otherwise
        // it keeps its last position.
        if(args.hinge != null)
        {
            PutAt(args.hinge, args.hingeOffset);
        }

        // The close button is re-enabled for every tip, so right click works again.
        closeButton.gameObject.SetActive(true);
        closeButton.interactable = true;

        // Recorded before the base class opens the window.
        OpeningFrameNumber = Time.frameCount;

        base.OpenWindow();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Queued tips open directly here, without the checks in TrialUpdate, and time is not
        // unpaused between them.
        if(queue.Count > 0)
        {
            OpenWindow(queue.Dequeue());
            return;
        }

        ClosingFrameNumber = Time.frameCount;

        Singleton<GameManager>.Me.UnpauseTime();
    }
}

}
