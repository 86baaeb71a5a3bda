// Stand-in for the Outline Effect camera image effect (an outside asset, not available here): it
// holds the fill it is set to and draws nothing.
using UnityEngine;

public class OutlineEffect : MonoBehaviour
{
    public float fillAmount;
}
