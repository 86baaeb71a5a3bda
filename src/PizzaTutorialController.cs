/*
 * The tutorial that introduces the custom menu; it runs phase by phase until done or skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PizzaTutorialController : TemporalSingleton<PizzaTutorialController>
{
    /// <summary>The introduction of the custom menu, closed by its continue button.</summary>
    [SerializeField] private GameObject introduction;
    [SerializeField] private Button continueButton;

    public MonoBehaviour CurrentPhaseInstance { get; private set; }
    public TutorialPhase CurrentPhase => CurrentPhaseInstance as TutorialPhase;
    public bool Active { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        continueButton.onClick.AddListener(FinishIntroduction);
    }

    public void StartTutorial(bool fromStart)
    {
        Active = true;
        introduction.SetActive(true);
    }

    /// <summary>The player has read the introduction: the menu service knows the menu is introduced.</summary>
    private void FinishIntroduction()
    {
        introduction.SetActive(false);
        Game.CurrentClassicGameService.MenuService.wasAlreadyIntroduced = true;
    }

    public void SetCurrentPhaseInstance(MonoBehaviour phase)
    {
        CurrentPhaseInstance = phase;
    }

    public void SkipTutorial()
    {
        Active = false;
        CurrentPhaseInstance = null;
    }
}
