/*
 * A slot made for one drop under an owner slot; left unused for its lifetime, it goes away.
 */
using System.Collections;
using UnityEngine;

namespace Spawnpoints
{
    public class TemporarySpawnpoint : SpawnPoint
    {
        public float lifetime = 1f;

        private bool used;

        public void InitLifetime()
        {
            StartCoroutine(Expire());
        }

        public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
        {
            used = true;
            base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
        }

        private IEnumerator Expire()
        {
            yield return new WaitForSeconds(lifetime);
            if (!used)
            {
                parentSpawnPoint?.spawnPoints.Remove(this);
                Destroy(gameObject);
            }
        }
    }
}
