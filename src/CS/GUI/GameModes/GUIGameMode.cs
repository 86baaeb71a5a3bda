/*
 * Base class for every game mode screen. A mode is bound once to its selection button through
 * Init(button, callback), which makes the button open the screen via Show and lets Show report the
 * mode change to its owner. Show sets up up and down controller navigation over the active
 * controls, picks a banner for the current language, loads the description, wires the play button
 * to Play and then activates the content. Subclasses override Show, Hide, Play and the
 * parameterless Init to add their settings.
 */
namespace CS.GUI.GameModes
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System;
    using System.Linq;
    using UnityEngine.Events;
    using System.Collections.Generic;

    public class GUIGameMode : MonoBehaviour, IGUIInitializable
    {
        [Serializable]
        public class OnPlayGameModeEvent : UnityEvent { }

        [SerializeField] protected GameState gameType;
        [SerializeField] protected GameModeData gameModeData;
        [SerializeField] protected GUIGameModeButton selectionButton;
        [SerializeField] protected CanvasGroup content;
        [SerializeField] protected Image banner;
        [SerializeField] protected TMPPack descriptionText;
        [SerializeField] protected TextButton playButton;
        [SerializeField] private List<Selectable> selectables;
        [SerializeField]
        public bool IsKitchenSelectionAvailable = true;

        /// <summary>
        /// Only assigned in Init(button, callback), so Show requires that call to have run first.
        /// </summary>
        private Action onSelectGameMode;

        public OnPlayGameModeEvent OnPlay;

        public GUIGameModeButton SelectionButton => this.selectionButton;

        public GameState GameModeType => this.gameType;

        public bool Initialized { get; set; }

        /// <summary>
        /// The Initialized flag makes later calls do nothing, so the button wiring and the subclass
        /// Init run once.
        /// </summary>
        public void Init(GUIGameModeButton button, Action<GUIGameMode> onChangeGameMode)
        {
            if (!this.Initialized)
            {
                this.Initialized = true;
                this.selectionButton = button;
                // Passing Show means that clicking the mode's button opens this screen.
                this.selectionButton.SetData(this.gameModeData.icon, this.gameModeData.iconHighlight, this.gameModeData.nameLocID, Show);
                this.onSelectGameMode = () =>
                {
                    onChangeGameMode(this);
                };
                Init();
            }
        }

        public virtual void Show()
        {
            SetNavigation();
            ReloadBanner();
            ReloadDescription();
            ReloadPlayButton();

            // Tells the owner that this mode is now selected and passes the screen itself.
            this.onSelectGameMode.Invoke();

            this.content.gameObject.SetActive(true);
        }

        public void SetNavigation()
        {
            List<Selectable> activeSelectables = new List<Selectable>();
            activeSelectables.AddRange(this.selectables.Where(s => s.gameObject.activeInHierarchy));
            // The play button is always added last, so the list always has at least one item for
            // index 0 below.
            activeSelectables.Add(this.playButton);
            this.SetVerticalNavigation(activeSelectables);

            // Focus is moved only for joystick input and only when this screen is the current
            // mode.
            if (Game.Input.JoystickControl && GUIMenu.Me.GameModesUI.CurrentGameMode == this)
            {
                EventSystem.current.SetSelectedGameObject(activeSelectables[0].gameObject);
            }
        }

        public virtual void Hide()
        {
            this.selectionButton.DeselectButton();

            this.content.gameObject.SetActive(false);
        }

        protected virtual void Play()
        {
            // Overrides that do not call base.Play do not raise OnPlay.
            this.OnPlay.Invoke();
        }

        private void ReloadBanner()
        {
            // Looks first for a sprite whose language key name equals the game's chosen language,
            // then for one matching the system language, and falls back to the default banner.
            Sprite res = this.gameModeData.localizedBannerSprites.Find(element => element.Key.ToString() == Localization.language)?.Value;
            if (res == null)
            {
                res = this.gameModeData.localizedBannerSprites.Find(element => element.Key == Application.systemLanguage)?.Value;
            }

            this.banner.sprite = res == null ? this.gameModeData.banner : res;
        }
        
        private void ReloadDescription()
        {
            this.descriptionText.SetTextID(this.gameModeData.descriptionLocID);
        }

        private void ReloadPlayButton()
        {
            // Clearing the listeners first keeps repeated Show calls from stacking Play handlers.
            this.playButton.onClick.RemoveAllListeners();
            this.playButton.onClick.AddListener(this.Play);
            playButton.SetText("play");
        }

        private void SetVerticalNavigation(List<Selectable> selectables)
        {
            for (int i = 0; i < selectables.Count; i++)
            {
                // Navigation is a struct, so the copy is changed and assigned back at the end.
                Navigation nav = selectables[i].navigation;

                nav.mode = Navigation.Mode.Explicit;
                // Example with three items: the first has no up link, the last has no down link,
                // and the middle one links to both; left and right are cleared.
                nav.selectOnUp = i > 0 ? selectables[i - 1] : null;
                nav.selectOnDown = i < selectables.Count - 1 ? selectables[i + 1] : null;
                nav.selectOnRight = null;
                nav.selectOnLeft = null;

                selectables[i].navigation = nav;
            }
        }
        /// <summary>
        /// Hook that Init(button, callback) runs once for subclass setup.
        /// </summary>
        public virtual void Init() { }
    }
}
