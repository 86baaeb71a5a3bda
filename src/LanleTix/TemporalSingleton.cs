/*
 * A singleton that lives only as long as the scene that holds it (the kitchen's managers). Init
 * runs once it has registered itself, OnSingletonDestroy before it lets go.
 */
using UnityEngine;

namespace LanleTix
{
    public class TemporalSingleton<T> : Singleton<T> where T : MonoBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            Init();
        }

        protected override void OnDestroy()
        {
            OnSingletonDestroy();
            base.OnDestroy();
        }

        protected virtual void Init()
        {
        }

        protected virtual void OnSingletonDestroy()
        {
        }
    }
}
