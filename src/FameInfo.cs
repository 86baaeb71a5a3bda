using System;

/// <summary>
/// One fame level: the fame it starts at and how long each day phase lasts in real minutes; the
/// player's skills lengthen preparation and cleaning.
/// </summary>
[Serializable]
public class FameInfo
{
    public int level;
    public int minFame;
    public float preparationPhaseInRealMinutes = 4f;
    public float serveTimeInRealMinutes = 5f;
    public float cleaningPhaseInRealMinutes = 2f;

    public float PreparationPhaseInRealMinutes =>
        preparationPhaseInRealMinutes * (SkillSystem.GetSkill<LongerPreparationPhaseTime>()?.GetMultipler() ?? 1f);

    public float CleaningPhaseInRealMinutes =>
        cleaningPhaseInRealMinutes * (SkillSystem.GetSkill<LongerCleaningPhaseTime>()?.GetMultipler() ?? 1f);
}
