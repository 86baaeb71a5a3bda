/// <summary>
/// CheckMove rejects every movable while IsMixerOn is true, whatever the item.
/// </summary>
public class MixContainerSpawnPoint
	: SpawnPoint
{
	public bool IsMixerOn { get; set; }

	// Local-methods
	protected override bool CheckMove(IMovable movable)
	{
		return !this.IsMixerOn;
	}
}
