/*
 * Order card page that keeps its time-left text in step with the assigned recipe. Update formats
 * RemainingTime each frame and writes the label only when the string differs, so the text isn't
 * reassigned every frame. The recipe must be set, through the inspector or SetRecipe, before
 * Update runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Order : Page
{
    public Recipe recipe;

    public OrderPhoto currentPhoto;

    [SerializeField]
    private Text layoutValue;

    [SerializeField]
    private Text timeLeft;

    [SerializeField]
    private Text componentsText;

    [SerializeField]
    private Text specialInstructions;

    [SerializeField]
    private Text number;

    [SerializeField]
    private Transform componentsPanel;

    [SerializeField] private StarsBar layoutStars;

    List<OrderCardComponentNote> notes = new List<OrderCardComponentNote>();

    private bool initialized = false;
    float lastScore;

    public override void Update()
    {
        string remainingTime = Recipe.TimeToMinuteString(recipe.RemainingTime);
        if (timeLeft.text != remainingTime) timeLeft.text = remainingTime;
    }

    void Start()
    {
    }

    public void SetRecipe(Recipe r)
    {
        recipe = r;
    }
}
