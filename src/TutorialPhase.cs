/*
 * One phase of a tutorial: the steps it is at now.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPhase : MonoBehaviour
{
    public List<TutorialStep> CurrentSteps = new List<TutorialStep>();
}
