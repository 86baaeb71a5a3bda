/*
 * One component line on an order card, showing its number, name and score with stars; the setters
 * write to the labels only when values change.
 */
using UnityEngine;
using UnityEngine.UI;


public class OrderCardComponentNote
    : MonoBehaviour
{
    [SerializeField]
    private Text number;

    [SerializeField]
    private Text name;

    [SerializeField]
    private Text score;

    [SerializeField]
    private StarsBar stars;

    //Values
    private float _score = -1;
    private int _num = -1;

    public float Score
    {
        get { return this._score; }
        set
        {
            // A negative score shows X and hides the stars, and the stored value still becomes
            // negative, so a later non-negative value always redraws.
            if (value < 0f)
            {
                this.score.text = "X";
                stars.Hide();
            }
            else
            {
                stars.Show();

            }
            if (this._score != value && value >= 0f)
            {
                this.score.text = value.ToString("F0");
                // The stars get the score scaled by 10.5; for example, 7 shows as "7" and sets
                // 73.5.
                this.stars.SetScore(value * 10.5f);
            }
            this._score = value;
        }
    }

    public int Number
    {
        get { return this._num; }
        set
        {
            if (this._num != value)
            {
                this.number.text = value.ToString();
            }
            this._num = value;
        }
    }

    public string Name
    {
        get { return this.name.text; }
        set { this.name.text = value; }
    }

}
