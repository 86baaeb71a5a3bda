/*
 * The star sprites of a pizza score: failed, bronze, silver and gold.
 */
using System;
using UnityEngine;

namespace Pizza.GUI
{
    [Serializable]
    public class PizzaScoreStarsSet
    {
        public Sprite failed;
        public Sprite bronze;
        public Sprite silver;
        public Sprite gold;
    }
}
