/*
 * The mixer's jug: it mixes while the mixer stand it sits on runs, and its own slot takes nothing
 * while it mixes.
 */
public class MixContainer : Container
{
    public void StartMix()
    {
        SetMixing(true);
    }

    public void EndMix()
    {
        SetMixing(false);
    }

    private void SetMixing(bool mixing)
    {
        foreach (SpawnPoint spawnPoint in spawnPoints)
        {
            if (spawnPoint is MixContainerSpawnPoint slot)
            {
                slot.IsMixerOn = mixing;
            }
        }
    }
}
