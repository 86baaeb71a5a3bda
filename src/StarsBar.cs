/*
 * A row of stars filled to a score from 0 to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsBar : MonoBehaviour
{
    [SerializeField] private Image fill;

    public float Score { get; private set; }

    public void SetScore(float score)
    {
        Score = score;
        if (fill != null)
        {
            fill.fillAmount = Mathf.Clamp01(score / 100f);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
