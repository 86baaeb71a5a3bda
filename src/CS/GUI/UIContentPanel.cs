/*
 * A list of UI rows made from a row prefab under a content parent, one per data element. Rows are
 * made only when more are needed, and the ones not needed are hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    [System.Serializable]
    public abstract class UIContentPanel<TParent, TElement, TData> where TElement : Component
    {
        [SerializeField] protected TParent parentBehaviour;
        [SerializeField] private Transform content;
        [SerializeField] private TElement elementPrefab;

        private readonly List<TElement> elements = new List<TElement>();

        public IEnumerable<TElement> DisplayedElements => elements.Where(element => element.gameObject.activeSelf);

        protected abstract void SetData(TElement uiElement, TData dataElement);

        public void UpdateView(List<TData> data)
        {
            while (elements.Count < data.Count)
            {
                elements.Add(Object.Instantiate(elementPrefab, content, false));
            }

            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].gameObject.SetActive(i < data.Count);
                if (i < data.Count)
                {
                    SetData(elements[i], data[i]);
                }
            }
        }
    }
}
