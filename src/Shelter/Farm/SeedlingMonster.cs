/*
 * The monster a seedling grows into: the plant pot it grows in, and whether it is dead.
 */
using UnityEngine;

namespace Shelter.Farm
{
    public class SeedlingMonster : MonoBehaviour
    {
        public Clickable Owner;
        public bool IsDead;
    }
}
