using DG.Tweening;
using UnityEngine;

namespace Shelter.GUI.DaySummary.Earnings
{
    /// <summary>
    /// A part of an earnings row that enters animated: prepared, it stands hidden, and then fades
    /// in.
    /// </summary>
    public class GUIAnimatedEntryElement : MonoBehaviour
    {
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private float entrySeconds = 0.3f;

        public void Prepare()
        {
            canvasGroup.alpha = 0f;
            canvasGroup.DOFade(1f, entrySeconds);
        }
    }
}
