/*
 * One step of a tutorial phase and the steps that follow it.
 */
using System.Collections.Generic;

[System.Serializable]
public class TutorialStep
{
    public List<TutorialStep> NextSteps = new List<TutorialStep>();
}
