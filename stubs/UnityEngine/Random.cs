// Stand-in for UnityEngine's Random (Unity engine, not available here).
using System;

namespace UnityEngine;

public static class Random
{

    static System.Random s_Rng = new System.Random(0);
    static int s_Seed;
    static long s_Calls;

    static double Next() { s_Calls++; return s_Rng.NextDouble(); }

    public static void InitState(int seed) { s_Seed = seed; s_Rng = new System.Random(seed); s_Calls = 0; }

    public static float value => (float)Next();
    public static float Range(float min, float max) => min + (float)Next() * (max - min);
    public static int Range(int min, int max) => max <= min ? min : min + (int)Math.Floor(Next() * (max - min));
}
