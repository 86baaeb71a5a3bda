/*
 * The tutorial that introduces the custom menu; it runs phase by phase until done or skipped.
 */
using UnityEngine;

public class PizzaTutorialController : TemporalSingleton<PizzaTutorialController>
{
    public MonoBehaviour CurrentPhaseInstance { get; private set; }
    public bool Running { get; private set; }

    public void StartTutorial(bool fromStart)
    {
        Running = true;
    }

    public void SetCurrentPhaseInstance(MonoBehaviour phase)
    {
        CurrentPhaseInstance = phase;
    }

    public void SkipTutorial()
    {
        Running = false;
        CurrentPhaseInstance = null;
    }
}
