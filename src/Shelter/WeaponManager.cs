/*
 * The shelter's weapons: the one the player holds now and the ammunition left for each kind.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shelter
{
    public class WeaponManager : MonoBehaviour
    {
        public enum WeaponType
        {
            Rifle,
        }

        [SerializeField] private int rifleAmmo;

        /// <summary>The weapon in the player's hands; null while none is held.</summary>
        public Rifle CurrentWeapon => Player.Me.ActiveMovable as Rifle;

        public int CurrentAvailableAmmo(WeaponType type)
        {
            return type == WeaponType.Rifle ? rifleAmmo : 0;
        }
    }
}
