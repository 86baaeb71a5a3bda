/*
 * A component that is the one instance of its type: it registers itself as Me when it wakes and
 * lets go of it when it is destroyed. The game's other singleton names derive from this one, so
 * each type has a single Me whichever name a caller uses.
 */
using UnityEngine;

namespace LanleTix
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Me { get; private set; }

        protected virtual void Awake()
        {
            Me = this as T;
        }

        protected virtual void OnDestroy()
        {
            if (Me == this)
            {
                Me = null;
            }
        }
    }
}
