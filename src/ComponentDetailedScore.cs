/*
 * A scored dish component: its id, and its worst taste, technique and temperature mistakes, which
 * the mistakes grid shows.
 */
using UnityEngine;

public class ComponentDetailedScore
{
    public BasicData ComponentBasicData = new BasicData();
    public WorstTaste[] Worst3Tastes = new WorstTaste[0];
    public WorstTechnic[] Worst3Technics = new WorstTechnic[0];
    public WorstTemperature[] Worst3Temperatures = new WorstTemperature[0];

    public class BasicData
    {
        public int ComponentID;
    }

    /// <summary>A mistake on one product: its id, its score and the weight it carries.</summary>
    public abstract class Mistake
    {
        public int Id;
        public float Score;
        public float ScoreWeight;
    }

    public class WorstTaste : Mistake
    {
        public TasteFaultReason Reason;
    }

    public class WorstTechnic : Mistake
    {
        public BadTechnicDetails BadTech;
    }

    public class WorstTemperature : Mistake
    {
        public TemperatureFaultReason Reason;
    }

    /// <summary>The scores of the technique faults; -1 where there was no such fault.</summary>
    public class BadTechnicDetails
    {
        public float BadlyChoopedPortionsValue = -1f;
        public float UsedBadAmoutOfProductValue = -1f;
        public float BadKitchenApplianceValue = -1f;
        public float UnwantedProductValue = -1f;
        public float MissingProductValue = -1f;
        public float UnhealthyProductValue = -1f;
    }

    public enum TasteFaultReason
    {
        None,
        Perfect,
        LittleTooMuch,
        AverageTooMuch,
        HighlyTooMuch,
        CompletelyTooMuch,
        LittleTooLow,
        AverageTooLow,
        HiglyTooLow,
        CompletelyTooLow,
        Unwanted,
    }

    public enum TemperatureFaultReason
    {
        None,
        TooHot,
        TooCold,
    }
}
