/*
 * The food network mode's screen, with its tutorial.
 */
using UnityEngine;

namespace CS.GUI
{
    public class FoodNetworkUI : Singleton<FoodNetworkUI>
    {
        [SerializeField] private GameObject tutorial;

        public void ShowTutorial()
        {
            tutorial.SetActive(true);
        }
    }
}
