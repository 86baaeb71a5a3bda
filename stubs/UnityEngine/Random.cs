// Stand-in for UnityEngine's Random (Unity engine, not available here).
using System;

namespace UnityEngine;

public static class Random
{
    public struct State { internal int seed; internal long calls; }

    static System.Random s_Rng = new System.Random(0);
    static int s_Seed;
    static long s_Calls;

    static double Next() { s_Calls++; return s_Rng.NextDouble(); }

    public static void InitState(int seed) { s_Seed = seed; s_Rng = new System.Random(seed); s_Calls = 0; }
    [Obsolete] public static int seed { get => s_Seed; set => InitState(value); }
    public static State state
    {
        get => new State { seed = s_Seed, calls = s_Calls };
        set { InitState(value.seed); for (long i = 0; i < value.calls; i++) Next(); }
    }

    public static float value => (float)Next();
    public static float Range(float min, float max) => min + (float)Next() * (max - min);
    public static int Range(int min, int max) => max <= min ? min : min + (int)Math.Floor(Next() * (max - min));
    public static Vector2 insideUnitCircle
    {
        get { double a = Next() * Math.PI * 2, r = Math.Sqrt(Next()); return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r)); }
    }
}
