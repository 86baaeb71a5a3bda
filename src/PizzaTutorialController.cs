/*
 * The tutorial that introduces the custom menu; it runs phase by phase until done or skipped.
 */
using UnityEngine;

public class PizzaTutorialController : TemporalSingleton<PizzaTutorialController>
{
    public MonoBehaviour CurrentPhaseInstance { get; private set; }
    public bool Active { get; private set; }

    public void StartTutorial(bool fromStart)
    {
        Active = true;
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
