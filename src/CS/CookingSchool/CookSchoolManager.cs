/*
 * The cooking school: while it is active every product counts as unlocked, and time stands still
 * during a class.
 */
using UnityEngine;

namespace CS.CookingSchool
{
    public class CookSchoolManager : Singleton<CookSchoolManager>
    {
        public static bool Active => Me != null && Me.isActiveAndEnabled;

        /// <summary>The class being taught, if any.</summary>
        public MonoBehaviour CurrentClass;
    }
}
