/*
 * A handbook page's sort button: it says which order it stands for, tells when clicked, and shows
 * whether its order is the one in use.
 */
using System;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookSortControl<T> : MonoBehaviour
    {
        public event Action<GUIHandbookSortControl<T>> Clicked;

        [SerializeField] private T sortType;
        [SerializeField] private Button button;
        [SerializeField] private GameObject selectedPresentation;

        public T SortType => sortType;

        public void SetSelected(bool selected)
        {
            selectedPresentation.SetActiveWithNullCheck(selected);
        }

        private void Awake()
        {
            button.onClick.AddListener(() => Clicked?.Invoke(this));
        }
    }

    /// <summary>The sort button of the handbook's grids.</summary>
    public class GUIHandbookSortControl : GUIHandbookSortControl<GenericGridContentSortType>
    {
    }
}
