/*
 * A slot made where something was put down; it goes away when the thing is taken.
 */
namespace Assets.Scripts.Spawnpoints
{
    public class TemporarySpawnpointDestroyedOnUnregisterMovable : SpawnPoint
    {
        public override IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
        {
            IMovable result = base.UnregisterMovable(what, stayInHand);
            Destroy(gameObject);
            return result;
        }
    }
}
