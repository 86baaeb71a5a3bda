/*
 * One shelter tutorial: its title and message keys, the picture shown beside it, and when the
 * handbook lists it.
 */
using System;
using UnityEngine;

namespace Shelter.Tutorial
{
    [Serializable]
    public class ShelterTutorialConfigurationData
    {
        public string TutorialTitleID;
        public string TutorialMsgLocalizationID;
        public AssetReference AttachedImage = new AssetReference();

        /// <summary>Listed while the first day's lessons run.</summary>
        public bool AvailableDuringDay1 = true;

        /// <summary>Listed while the tutorial shows its lessons.</summary>
        public bool ShowDuringTutorial = true;

        /// <summary>A picture asset the tutorial points at, loaded when it is shown.</summary>
        [Serializable]
        public class AssetReference
        {
            public UnityEngine.Object Asset;

            public T LoadAsset<T>() where T : UnityEngine.Object
            {
                return Asset as T;
            }
        }
    }
}
