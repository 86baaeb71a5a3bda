/*
 * The round area a grated topping is strewn over; its size is changed within limits and tells
 * when it changes.
 */
using System;
using UnityEngine;

namespace Pizza.Decoration
{
    [Serializable]
    public class FakedToppingDecorationTool
    {
        [SerializeField] private float minSize = 0.02f;
        [SerializeField] private float maxSize = 0.1f;
        [SerializeField] private float spawnAreaSize = 0.05f;

        public event Action<float> SpawnAreaSizeChanged;

        public void ChangeSpawnAreaSize(float delta)
        {
            float size = Mathf.Clamp(spawnAreaSize + delta, minSize, maxSize);
            if (size != spawnAreaSize)
            {
                spawnAreaSize = size;
                SpawnAreaSizeChanged?.Invoke(size);
            }
        }
    }
}
