// Stand-in for UnityEngine's Random (Unity engine, not available here).
using System;

namespace UnityEngine;

public static class Random
{

    /// <summary>
    /// Fixed seed 0 here, so runs repeat; Unity seeds differently each run.
    /// </summary>
    static System.Random s_Rng = new System.Random(0);

    static double Next() => s_Rng.NextDouble();

    public static void InitState(int seed) => s_Rng = new System.Random(seed);

    public static float value => (float)Next();
    public static float Range(float min, float max) => min + (float)Next() * (max - min);
    public static int Range(int min, int max) => max <= min ? min : min + (int)Math.Floor(Next() * (max - min));
}
