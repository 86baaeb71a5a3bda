/*
 * Builds and manages the list of tutorial entries in the handbook, and defines the entry element
 * itself. SpawnTutorials returns all current entries to a pool, asks the tutorial global data for
 * the tutorials to list, and reuses or instantiates one element per tutorial before sorting and
 * filtering. Sorting reorders both the list and the transform children; filtering hides entries
 * whose name lacks any search word; both then rebuild explicit up/down navigation. Clicking or
 * joystick-accepting an entry confirms it and raises TutorialPresentationRequested with its data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CS.GUI;
using Object = UnityEngine.Object;
using LanleTix;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookTutorialsGrid : MonoBehaviour
    {
        [SerializeField] private GUIHandbookTutorialsGridElement tutorialElementTemplate = null;

        /// <summary>
        /// Visible entries live under activeElementsParent; pooled ones are disabled and moved
        /// under pooledElementsParent until reused.
        /// </summary>
        [SerializeField] private GameObject activeElementsParent = null;
        [SerializeField] private GameObject pooledElementsParent = null;

        [SerializeField] private ScrollRect gridScrollRect = null;
        [SerializeField] private GUIJoystickScrollViewUpdater gridJoystickScrollUpdater = null;

        /// <summary>
        /// Controls above the list: the first entry navigates up to the first of them, and all of
        /// them navigate down to the first entry.
        /// </summary>
        [SerializeField] private List<Selectable> upSelectables = null;

        [SerializeField] private float scrollSpeed;

        private List<GUIHandbookTutorialsGridElement> pooledElements = new List<GUIHandbookTutorialsGridElement>();
        private List<GUIHandbookTutorialsGridElement> activeElements = new List<GUIHandbookTutorialsGridElement>();

        /// <summary>
        /// Kept so that a fresh SpawnTutorials applies the last search again.
        /// </summary>
        private string currentSearchValue = string.Empty;

        public event Action<Tutorial.ShelterTutorialConfigurationData> TutorialPresentationRequested = null;
        public GenericGridContentSortType CurrentSortType { get; private set; }
        /// <summary>
        /// SelectedElement follows the last entry that raised Selected, through focus or hover;
        /// ConfirmedElement is the entry whose tutorial was last requested.
        /// </summary>
        public GUIHandbookTutorialsGridElement SelectedElement { get; private set; } = null;
        public GUIHandbookTutorialsGridElement ConfirmedElement { get; private set; } = null;

        public void SpawnTutorials()
        {
            PoolActiveElements();

            // Tutorial.IsActive sets isDuringDay1. Show mode is on when that flag or the
            // DayFiveController is active, and sandbox mode turns both off before the list is
            // requested.
            bool isDuringDay1 = Game.CurrentShelterGameService.Tutorial.IsActive;
            bool inShowTutorialsMode = isDuringDay1 || Game.CurrentShelterGameService.Tutorial.DayFiveController.IsActive;
            if (GameManager.Me.IsSandboxMode)
            {
                isDuringDay1 = false;
                inShowTutorialsMode = false;
            }

            Game.CurrentShelterGameService.Tutorial.GlobalData.GetTutorialsForTutorialWindow(out List<Tutorial.ShelterTutorialConfigurationData> tutorialsToSpawn, isDuringDay1, inShowTutorialsMode);

            foreach (Tutorial.ShelterTutorialConfigurationData tutorial in tutorialsToSpawn)
            {
                GUIHandbookTutorialsGridElement element = GetNextTutorialElement();
                element.Setup(tutorial);

                activeElements.Add(element);
            }


            // Sorting comes first so sibling order and navigation match the new order; filtering
            // then hides entries that do not match the current search.
            SortContent();
            FilterContent();
        }

        public void ApplySortType(GenericGridContentSortType sortType)
        {
            CurrentSortType = sortType;
            SortContent();
        }

        public void ApplySearch(string searchValue)
        {
            currentSearchValue = searchValue;
            FilterContent();
        }

        /// <summary>
        /// Confirms the element at index 0 of the sorted list, and does nothing when no tutorials
        /// were spawned.
        /// </summary>
        public void ConfirmFirstElement()
        {
            if (activeElements.Count > 0)
            {
                HandleOnViewTutorialClicked(activeElements[0]);
            }
        }

        /// <summary>
        /// Only active entries still hold handlers; pooled ones were already detached in
        /// PoolActiveElements.
        /// </summary>
        protected virtual void OnDestroy()
        {
            activeElements.ForEach(x =>
            {
                x.ViewTutorialClicked -= HandleOnViewTutorialClicked;
                x.Selected -= HandleOnGridElementSelected;
            });
        }

        /// <summary>
        /// With a joystick, the scroll updater gets every active entry, visible or not; otherwise
        /// FakeCanvasPointer scrolls the bar at scrollSpeed.
        /// </summary>
        protected virtual void Update()
        {
            if (Game.Input.JoystickControl)
            {
                gridJoystickScrollUpdater.Update(activeElements.Select(x => x.gameObject));
            }
            else
            {
                FakeCanvasPointer.ControlVerticalScroll(gridScrollRect.verticalScrollbar, scrollSpeed);
            }
        }

        /// <summary>
        /// Handlers are removed before pooling because GetNextTutorialElement adds them again on
        /// reuse; without this step a reused entry would fire each handler twice.
        /// </summary>
        private void PoolActiveElements()
        {
            activeElements.ForEach(x =>
            {
                x.ViewTutorialClicked -= HandleOnViewTutorialClicked;
                x.Selected -= HandleOnGridElementSelected;
                x.gameObject.SetActive(false);
                x.gameObject.transform.SetParent(pooledElementsParent.transform);
            });

            pooledElements.AddRange(activeElements);
            activeElements.Clear();
        }

        /// <summary>
        /// Takes the last pooled entry so removal is cheap, and instantiates from the template only
        /// when the pool is empty. Either way the entry ends up under activeElementsParent with
        /// selection and confirmation cleared. SetSelected(false) does not raise Selected, so
        /// SelectedElement is left untouched.
        /// </summary>
        private GUIHandbookTutorialsGridElement GetNextTutorialElement()
        {
            GUIHandbookTutorialsGridElement result = null;

            if (pooledElements.Count < 1)
            {
                result = Instantiate(tutorialElementTemplate, activeElementsParent.transform);
            }
            else
            {
                result = pooledElements[pooledElements.Count - 1];
                pooledElements.RemoveAt(pooledElements.Count - 1);
                result.gameObject.SetActive(true);
                result.gameObject.transform.SetParent(activeElementsParent.transform);
            }

            result.SetSelected(false);
            result.SetConfirmed(false);
            result.ViewTutorialClicked += HandleOnViewTutorialClicked;
            result.Selected += HandleOnGridElementSelected;
            return result;
        }

        private void HandleOnViewTutorialClicked(GUIHandbookTutorialsGridElement gridElement)
        {
            ConfirmedElement = gridElement;
            foreach (GUIHandbookTutorialsGridElement activeElement in activeElements)
            {
                // Only the confirmed entry stays confirmed and selected; its SetSelected(true)
                // raises Selected, which sets SelectedElement to the same entry.
                activeElement.SetConfirmed(activeElement == ConfirmedElement);
                activeElement.SetSelected(activeElement == ConfirmedElement);
            }
            TutorialPresentationRequested?.Invoke(gridElement.TutorialConfigurationData);
        }

        private void HandleOnGridElementSelected(GUIHandbookTutorialsGridElement gridElement)
        {
            SelectedElement = gridElement;
        }

        /// <summary>
        /// A sort type with no case leaves the list order unchanged, but sibling order and
        /// navigation are rebuilt anyway.
        /// </summary>
        private void SortContent()
        {
            switch (CurrentSortType)
            {
                case GenericGridContentSortType.DateNewest:
                    activeElements.Sort(GUIHandbookTutorialsGridSort.DateNewestSort);
                    break;
                case GenericGridContentSortType.DateOldest:
                    activeElements.Sort(GUIHandbookTutorialsGridSort.DateOldestSort);
                    break;
                case GenericGridContentSortType.NameAscending:
                    activeElements.Sort(GUIHandbookTutorialsGridSort.NameAscendingSort);
                    break;
                case GenericGridContentSortType.NameDescending:
                    activeElements.Sort(GUIHandbookTutorialsGridSort.NameDescendingSort);
                    break;

            }
            UpdateElementsSiblingIndexesByOrderInCollection();
            SetupGridElementsNavigation();
        }

        private void FilterContent()
        {
            // The search words are the text split on single spaces. Blank pieces from repeated or
            // edge spaces are dropped and the rest are lowercased, so '  Fish SOUP' gives [fish,
            // soup].
            List<string> searchFilters = new List<string>(currentSearchValue.Split(' '));

            for (int i = 0; i < searchFilters.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(searchFilters[i]))
                {
                    searchFilters.RemoveAt(i);
                    // Steps back after RemoveAt so the item that shifted into index i is checked
                    // too.
                    i--;
                }
                else
                {
                    searchFilters[i] = searchFilters[i].ToLowerInvariant();
                }
            }

            // An entry stays visible only if its lowercased TranslatedName contains every word:
            // [fish, soup] keeps 'fish soup basics' and hides 'fish pie'. An empty search leaves
            // no words, so every entry is shown.
            foreach (GUIHandbookTutorialsGridElement gridElement in activeElements)
            {
                bool allFiltersMatch = true;

                foreach (string filter in searchFilters)
                {
                    if (!gridElement.TranslatedName.Contains(filter))
                    {
                        allFiltersMatch = false;
                        break;
                    }
                }
                gridElement.gameObject.SetActiveWithNullCheck(allFiltersMatch);
            }
            SetupGridElementsNavigation();
        }

        /// <summary>
        /// Moving each entry to the last sibling in list order leaves the children ordered like the
        /// list; for example, list [C, A, B] gives C, then A, then B.
        /// </summary>
        private void UpdateElementsSiblingIndexesByOrderInCollection()
        {
            for (int i = 0; i < activeElements.Count; i++)
            {
                activeElements[i].transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Links every entry the search leaves visible up and down with wraparound: with 3 entries,
        /// index 0 goes up to 2 and down to 1, and index 2 goes down to 0. With one entry, both
        /// directions point to itself; with none, the loop is skipped, so the modulo never divides
        /// by zero. Left and right are cleared.
        /// </summary>
        private void SetupGridElementsNavigation()
        {
            List<GUIHandbookTutorialsGridElement> visibleElements = activeElements.FindAll(x => x.gameObject.activeSelf);
            for (int i = 0; i < visibleElements.Count; i++)
            {
                int up = i - 1 < 0 ? visibleElements.Count - 1 : i - 1;
                int down = (i + 1) % visibleElements.Count;

                Selectable upSelectable = (up >= 0 && up < visibleElements.Count) ? visibleElements[up].Selectable : null;
                Selectable downSelectable = (down >= 0 && down < visibleElements.Count) ? visibleElements[down].Selectable : null;

                // When any control above the list exists, the first entry leads up to the first of
                // them instead of wrapping to the last entry.
                upSelectable = (i == 0 && upSelectables.Count > 0) ? upSelectables[0] : upSelectable;

                //Navigation.Mode.Automatic is not used because it does not seek the closest element for navigation
                visibleElements[i].Selectable.navigation = new Navigation()
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = upSelectable,
                    selectOnRight = null,
                    selectOnDown = downSelectable,
                    selectOnLeft = null,
                };
            }

            for (int i = 0; i < upSelectables.Count; i++)
            {
                // Navigation is a struct, so it is copied, changed and assigned back; with no
                // visible entries it leads down to nothing.
                Navigation navigation = upSelectables[i].navigation;
                navigation.selectOnDown = visibleElements.Count > 0 ? visibleElements[0].Selectable : null;
                upSelectables[i].navigation = navigation;
            }
        }
    }


    /// <summary>
    /// One tutorial entry. Focus and pointer hover both mark it selected, SetConfirmed switches the
    /// confirmed marker and the label color, and the view button or a joystick accept raises
    /// ViewTutorialClicked.
    /// </summary>
    public class GUIHandbookTutorialsGridElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public event Action<GUIHandbookTutorialsGridElement> ViewTutorialClicked = null;
        public event Action<GUIHandbookTutorialsGridElement> Selected = null;

        [SerializeField] private AutoLocalizedTextMeshProUGUI tutorialNameLabel = null;

        [SerializeField] private Color confirmedNameLabelColor;
        [SerializeField] private Color normalNameLabelColor;
        [SerializeField] private GameObject selectedGameObject = null;
        [SerializeField] private GameObject confirmedGameObject = null;
        [SerializeField] private Button viewTutorialButton = null;

        /// <summary>
        /// The Selectable that the grid wires into explicit navigation.
        /// </summary>
        [SerializeField] private Selectable targetSelectable = null;

        public bool IsSelected { get; private set; }
        public bool IsConfirmed { get; private set; }

        public Selectable Selectable { get => targetSelectable; }

        public Tutorial.ShelterTutorialConfigurationData TutorialConfigurationData { get; private set; } = null;
        /// <summary>
        /// Lowercased localized title, used for search matching and for name sorting.
        /// </summary>
        public string TranslatedName { get; private set; }

        public void OnSelect(BaseEventData eventData)
        {
            SetSelected(true);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            SetSelected(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            SetSelected(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            SetSelected(false);
        }

        public void Setup(Tutorial.ShelterTutorialConfigurationData tutorialConfigurationData)
        {
            TutorialConfigurationData = tutorialConfigurationData;

            tutorialNameLabel.text = tutorialConfigurationData.TutorialTitleID;

            // TranslatedName is computed here once, because the language-change handler runs only
            // on later changes.
            HandleOnLanguageChange(Localization.language);
        }

        /// <summary>
        /// Selected is raised only when selecting, never on deselect, so SelectedElement keeps the
        /// last selected entry.
        /// </summary>
        public void SetSelected(bool selected)
        {
            selectedGameObject.SetActiveWithNullCheck(selected);
            IsSelected = selected;

            if (IsSelected)
            {
                Selected?.Invoke(this);
            }
        }

        public void SetConfirmed(bool confirmed)
        {
            confirmedGameObject.SetActiveWithNullCheck(confirmed);
            tutorialNameLabel.color = confirmed ? confirmedNameLabelColor : normalNameLabelColor;

            IsConfirmed = confirmed;
        }

        /// <summary>
        /// Handlers are tied to the enabled state, so disabled pooled entries ignore clicks and
        /// language changes until they are reactivated.
        /// </summary>
        protected virtual void OnEnable()
        {
            Localization.OnLanguageChange += HandleOnLanguageChange;
            viewTutorialButton.onClick.AddListener(ViewTutorialButtonHandleOnClick);
        }

        protected virtual void OnDisable()
        {
            Localization.OnLanguageChange -= HandleOnLanguageChange;
            viewTutorialButton.onClick.RemoveListener(ViewTutorialButtonHandleOnClick);
        }

        protected virtual void Update()
        {
            // A joystick accept acts like a click on every entry currently flagged as selected.
            if (IsSelected && Game.Input.JoystickControl && Game.Input.ShelterHandbookAccept.GetButtonDown())
            {
                ViewTutorialButtonHandleOnClick();
            }
        }

        private void ViewTutorialButtonHandleOnClick()
        {
            ViewTutorialClicked?.Invoke(this);
        }

        private void HandleOnLanguageChange(string newLanguage)
        {
            TranslatedName = Localization.Get(TutorialConfigurationData.TutorialTitleID).ToLowerInvariant();
        }
    }
}
