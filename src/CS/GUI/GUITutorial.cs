/*
 * Keeps a side panel of control hints that callers must request again every frame.
 * ShowActionTutorial creates a label for each action name and axis range on its first request and
 * marks it visible. Update then shows or hides the labels, positions the panel and clears every
 * visible flag for the next frame. While CanTutorialHintsBeVisible is false, Update does nothing,
 * so labels and flags keep their last state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.UI;
using Rewired;
using CS.GUI.ScreenUI;
using CS.GUI.TV;

namespace CS.GUI
{
public class GUITutorial : MonoBehaviour
{
    [SerializeField] private GameObject gridObject;

    [SerializeField] private List<TutorialLabelInfo> currentlyShow = new List<TutorialLabelInfo>();
    Dictionary<InputActionIdentification, TutorialLabelInfo> allActionTutorials = new Dictionary<InputActionIdentification, TutorialLabelInfo>();

    public float                hiddenX               = 280f;
    /// <summary>
    /// On-screen anchored x, read in Awake from the panel's layout position; hiddenX is the
    /// off-screen x.
    /// </summary>
    private float               startX                = -1f;
    public float                moveSpeed             = 2.5f;
    [SerializeField] private GUIInputTutorial inputTutorialPrefab;
    private RectTransform transform;

    private float showPercent;

    /// <summary>
    /// Visible flags from the previous frame, matched to dictionary entries by their position in
    /// enumeration order.
    /// </summary>
    private List<bool> LastVisibleStateTutorialInput = new List<bool>();
    public bool CanTutorialHintsBeVisible { get; set; } = true;

    void Awake()
    {
        transform = base.transform as RectTransform;
        startX    =  transform.anchoredPosition.x;
    }
    
    private void Update()
    {
        if (!CanTutorialHintsBeVisible)
            return;

        ApplyVisibleHints();
        UpdatePanelPosition();
        ClearHintsForNextFrame();
    }

    public void UpdatePanelPosition()
    {
        // The panel is shown only while the kitchen allows side menus and at least one hint was
        // requested this frame.
        if (!GUIKitchen.Me.SideMenusShouldBeHidden && allActionTutorials.Any(x => x.Value.visible))
            showPercent = 1;
        else
            showPercent = 0;
	    
        float t = PresentationUtils.SinPow01WithMargins(showPercent, 0.6f, 0f, 0.2f);
        // Lerp gives hiddenX at t 0 and startX at t 1.
        transform.anchoredPosition = new Vector2(Mathf.Lerp(hiddenX, startX, t), transform.anchoredPosition.y);
    }

    private void ClearHintsForNextFrame()
    {
        foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> kvp in allActionTutorials)
            kvp.Value.visible = false;
    }

    private void CopyAllActionState()
    {
        LastVisibleStateTutorialInput = new List<bool>();
        foreach (KeyValuePair<InputActionIdentification , TutorialLabelInfo> kvp in allActionTutorials)
            LastVisibleStateTutorialInput.Add(kvp.Value.visible);
    }
    
    /// <summary>
    /// A hint that goes unrequested for one frame is not hidden yet: if it was visible last frame
    /// and is not requested now, neither branch runs, and it is hidden on the next frame only if it
    /// is still unrequested. On the first call the previous state is copied from the current flags.
    /// </summary>
    private void ApplyVisibleHints()
    {
        if (LastVisibleStateTutorialInput.Count == 0)
            CopyAllActionState();
        
        int i = 0;
        foreach (KeyValuePair<InputActionIdentification, TutorialLabelInfo> kvp in allActionTutorials)
        {
            if (kvp.Value.visible)
                kvp.Value.label.Show();
            else if(LastVisibleStateTutorialInput[i] == false)
                kvp.Value.label.Hide();
            ++i;
        }
        CopyAllActionState();
    }
    
    public void ShowActionTutorial(List<string> actionNames, string labelLocID, List<Sprite> icons, bool pressed, AxisRange targetRange = AxisRange.Full, GUIInputTutorial customPrefab = null, GameObject customParent = null)
    {
        // Only the first action name keys the hint, together with the axis range; an empty list
        // does nothing.
        if (actionNames.Count == 0)
            return;

        bool foundTutorial = false;
        // Linear search using the struct's own Equals, so the same name with a different range
        // makes a separate hint.
        foreach (KeyValuePair<InputActionIdentification , TutorialLabelInfo> kvp in allActionTutorials)
            if (kvp.Key.Equals(actionNames[0], targetRange))
            {
                foundTutorial = true;
                break;
            }

        if (!foundTutorial)
            CreateNewTutorial(actionNames[0], targetRange, customPrefab: customPrefab, customParent: customParent);
        ShowTutorial(actionNames, targetRange, labelLocID, icons, pressed);
    }

    void CreateNewTutorial(string actionName, AxisRange targetRange, GUIInputTutorial customPrefab = null, GameObject customParent = null)
    {
        GUIInputTutorial newTutorail = null;
        // A custom prefab needs customParent as well, because that object's transform is used as
        // the parent.
        if (customPrefab != null)
            newTutorail = Instantiate(customPrefab, customParent.transform);
        else
            newTutorail = Instantiate(inputTutorialPrefab, gridObject.transform);
        
        // Puts the new hint first among its siblings, ahead of older hints.
        newTutorail.transform.SetAsFirstSibling();
        allActionTutorials.Add(new InputActionIdentification(actionName, targetRange), new TutorialLabelInfo(newTutorail, actionName));
    }

    private void ShowTutorial(List<string> actionNames, AxisRange targetRange, string labelLocID, List<Sprite> icons, bool pressed)
    {
        TutorialLabelInfo tutorialLabelInfo = null;
        
        foreach (KeyValuePair<InputActionIdentification , TutorialLabelInfo> kvp in allActionTutorials)
            if (kvp.Key.Equals(actionNames[0], targetRange))
            {
                tutorialLabelInfo = kvp.Value;
                break;
            }

        if (tutorialLabelInfo == null)
            return;
        
        tutorialLabelInfo.visible = true;
        tutorialLabelInfo.label.SetText(actionNames[0], labelLocID);
        // The first icon goes to SetIcon, or null if there are none; when there is more than one
        // icon, all icons and names are also passed to SetManyIcons.
        tutorialLabelInfo.label.SetIcon(icons.Count == 0 ? null : icons[0], pressed);
        if (icons.Count > 1)
            tutorialLabelInfo.label.SetManyIcons(icons, actionNames, pressed);
    }

}

    /// <summary>
    /// Key of a hint: action name plus axis range, compared field by field.
    /// </summary>
    struct InputActionIdentification
    {
        public string    actionName;
        public AxisRange targetRange;

        public InputActionIdentification(string actionName, AxisRange targetRange)
        {
            this.actionName  = actionName;
            this.targetRange = targetRange;
        }

        public bool Equals(string actionName, AxisRange targetRange)
        {
            return this.actionName == actionName && this.targetRange == targetRange;
        }
    }

    /// <summary>
    /// Per-hint state: the label instance, the action name it was created for, and the per-frame
    /// visible request flag.
    /// </summary>
    class TutorialLabelInfo
    {
        public GUIInputTutorial label;
        public string           actionName;
        public bool             visible;

        public TutorialLabelInfo(GUIInputTutorial label, string actionName)
        {
            this.label = label;
            this.actionName = actionName;
        }
    }
}
