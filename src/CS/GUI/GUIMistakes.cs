/*
 * Fills a three-row grid of mistake icons for one scored dish, one row each for taste, technique
 * and temperature, with at most three icons per row, and shows a text panel for the mistake behind
 * a chosen icon. Each SetMistakeGUI call fills the rows and stores a product key and a fault
 * reason per slot in parallel arrays. The Show...Info methods later read those arrays by slot
 * index to build the panel text. Update drives gamepad navigation: a stick push moves a cursor
 * through the grid, skipping hidden icons, and then opens the panel for the icon under it. While
 * the panel is visible it follows the mouse, or a position set from outside under joystick
 * control. Hiding clears the filled flags, so showing info before the next fill logs a warning.
 */
using CS.Recipes.Scoring;
using DG.Tweening;
using Raccoons.Dependency;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;
namespace CS.GUI
{
    /// <summary>
    /// Each row has a header text, an array of icon slots, a row object shown when the row has
    /// entries and a "perfect" object shown instead when the row's input array is empty.
    /// </summary>
    public class GUIMistakes : MonoBehaviour
    {
        [Header("Taste")]
        public AutoLocalizedText TasteComponentText;
        /// <summary>
        /// The fill and navigation code index slots 0 to 2 directly, so each of the three image
        /// arrays needs at least mistakesColumnsCount elements.
        /// </summary>
        public GUIMistakeElement[] TasteImages;
        public GameObject TasteRow;
        public GameObject TastePerfect;

        [Header("Technical")]
        public AutoLocalizedText TechnicalComponentText;
        public GUIMistakeElement[] TechnicalImages;
        public GameObject TechnicalRow;
        public GameObject TechnicalPerfect;

        [Header("Temperature")]
        public AutoLocalizedText TemperatureComponentText;
        public GUIMistakeElement[] TemperatureImages;
        public GameObject TemperatureRow;
        public GameObject TemperaturePerfect;

        /// <summary>
        /// The single info panel is shared by all three rows: TasteInfoText receives the text from
        /// the taste, technical and temperature Show methods alike.
        /// </summary>
        [Header("Settings")] public RectTransform TasteInfoTransform;

        public AutoLocalizedText TasteInfoText;
        /// <summary>
        /// These are fractions of the screen size, turned into a pixel offset from the mouse in
        /// MouseInfoPanelOffsetPosition.
        /// </summary>
        [Range(0, 1)] public float TasteInfoXOffsetInScreenWidthPercent = 0.005f;
        [Range(0, 1)] public float TasteInfoYOffsetInScreenHeightPercent = 0.005f;
        public Color ProductNameInPanelInfoColor = Color.yellow;

        /// <summary>
        /// Both stick axes must fall to this magnitude or below before the next stick push can move
        /// the cursor again.
        /// </summary>
        [SerializeField] [Range(0, 1)] private float StickResetValue = 0.05f;
        [SerializeField] private float VerticalGamePadMultiplierCorrection = 1.5f;
        [SerializeField] private float HorizontalGamePadMultiplierCorrection = 3f;

        /// <summary>
        /// An entry in unwantedProductsIDs equal to this value is not looked up as a product. It
        /// gets UnhealthyProductSprite and the key UnhealthyProductStringID instead.
        /// </summary>
        public static int UnhealthyProductID = int.MinValue;
        [SerializeField] private string UnhealthyProductStringID = "UNHEALTHY";
        [SerializeField] private Sprite UnhealthyProductSprite;
        /// <summary>
        /// When false, the Accept button no longer closes the panel in Update.
        /// </summary>
        [SerializeField] private bool allowProcessInput = true;
        [SerializeField] private bool deactivateOnAwake = true;
        [SerializeField] bool targetParentStateOnAwake = false;
        /// <summary>
        /// While true, Update repositions the info panel every frame.
        /// </summary>
        private bool isTasteInfoVisible;
        /// <summary>
        /// Set after a stick step and cleared once both axes return near centre, so one push gives
        /// exactly one step however long it is held.
        /// </summary>
        private bool waitFor00;
        /// <summary>
        /// Set by Show so that, under joystick control, the next Update places the cursor on the
        /// first available icon.
        /// </summary>
        private bool refreshInfoPanelAtStart;

        /// <summary>
        /// The row values double as row indices in the wrap-around arithmetic, so Taste to
        /// Temperature must stay 0 to 2. None is -1, so one downward step from None lands on Taste.
        /// </summary>
        private enum MistakeRow
        {
            None = -1,
            Taste = 0,
            Technical = 1,
            Temperature = 2
        }

        private const int mistakesRowsCount = 3;
        private const int mistakesColumnsCount = 3;

        /// <summary>
        /// Set by each row's fill method and cleared by Hide. The Show...Info methods only warn
        /// when the flag is false; they still run.
        /// </summary>
        private bool TastesHaveBeenSet;
        private bool TechnicalHaveBeenSet;
        private bool TemperatureHaveBeenSet;
        /// <summary>
        /// The cursor position: currentX is a column from 0 to 2, and currentY is a row or None.
        /// </summary>
        private int currentX;
        private MistakeRow currentY;

        /// <summary>
        /// Slot x of each reasons array and products array belongs to icon x of that row. The
        /// arrays are rebuilt with length 3 on every fill, and an empty slot holds the product key
        /// "-1".
        /// </summary>
        private ComponentDetailedScore.TasteFaultReason[] tasteReasons;
        private string[] tasteProducts;
        private ComponentDetailedScore.BadTechnicDetails[] technicalReasons;
        private string[] technicalProducts;
        private ComponentDetailedScore.TemperatureFaultReason[] temperatureReasons;
        private string[] temperatureProducts;

        /// <summary>
        /// False turns off stick navigation in Update; Accept handling does not depend on it.
        /// </summary>
        public bool AllowInternalInputHandle { get; set; } = true;

        protected void Awake()
        {
            // Hiding here also hides the info panel and clears the filled flags.
            if (deactivateOnAwake)
            {
                gameObject.SetActive(false);
                HideMistakeGUI();
            }

            // The parent's state is always applied, whether or not deactivateOnAwake is set.
            transform.parent.gameObject.SetActive(targetParentStateOnAwake);
        }


        /// <summary>
        /// Under joystick control the info panel is placed here instead of at the mouse. Nothing in
        /// this class writes this property.
        /// </summary>
        public Vector2 JoystickTasteInfoPanelPosition { get; set; }

        private void Update()
        {
            if (isTasteInfoVisible)
            {
                PositionInfoPanel();
            }

            if (Game.Input.JoystickControl)
            {
                // Resets to column 0 and row None. The downward step then adds 1 to the row, which
                // lands on Taste, or on a later row if Taste has no active icon.
                if (refreshInfoPanelAtStart)
                {
                    currentX = 0;
                    currentY = MistakeRow.None;
                    MoveThroughtHighLightMatrix(Vector2.down);
                    refreshInfoPanelAtStart = false;
                }
            }

            if (allowProcessInput)
            {
                // Accept closes the panel for mouse and gamepad alike.
                if (Game.Input.Accept.GetButtonDown())
                {
                    OkButton();
                }
            }


            if (AllowInternalInputHandle)
            {
                // Only the first frame of a stick push moves the cursor; later frames wait for the
                // reset check below.
                if (waitFor00 == false)
                {
                    if (Game.Input.UIHorizontal.GetAxisRaw() != 0 || Game.Input.UIVertical.GetAxisRaw() != 0)
                    {
                        waitFor00 = true;
                        int x = 0;
                        int y = 0;
                        // The larger axis wins, and a tie goes to the vertical axis. The int cast
                        // truncates, so a raw value of 0.7 becomes 0 and that push gives no step
                        // along the axis.
                        if (Mathf.Abs(Game.Input.UIHorizontal.GetAxisRaw()) >
                            Mathf.Abs(Game.Input.UIVertical.GetAxisRaw()))
                        {
                            x = (int) Game.Input.UIHorizontal.GetAxisRaw();
                            y = 0;
                        }
                        else
                        {
                            x = 0;
                            y = (int) Game.Input.UIVertical.GetAxisRaw();
                        }

                        MoveThroughtHighLightMatrix(new Vector2(x, y));
                        ShowInfoPanelForIcon();

                        // Returning skips the reset check this frame, so waitFor00 stays set until
                        // a later frame sees the stick near centre.
                        return;
                    }
                }

                if (Mathf.Abs(Game.Input.UIHorizontal.GetAxisRaw()) <= StickResetValue &&
                    Mathf.Abs(Game.Input.UIVertical.GetAxisRaw()) <= StickResetValue)
                    waitFor00 = false;
            }
        }


        /// <summary>
        /// Rows are filled in the order taste, technical, temperature. None of the arrays may be
        /// null, because each fill method reads its Length.
        /// </summary>
        public void SetMistakeGUI(string tasteComponentID, ComponentDetailedScore.WorstTaste[] taste, string technicalComponentID,
            ComponentDetailedScore.WorstTechnic[] technical,
            string temperatureComponentID, ComponentDetailedScore.WorstTemperature[] temperature, int[] unwantedProductsIDs)
        {
            SetTasteMistakes(tasteComponentID, taste);
            SetTechnicalMistakes(technicalComponentID, technical, unwantedProductsIDs);
            SetTemperatureMistakes(temperatureComponentID, temperature);
        }

        public void Toggle(bool state)
        {
            if (state) Show();
            else HideMistakeGUI();
        }

        public void HideMistakeGUI()
        {
            HideInfo();
            Hide();
        }

        /// <summary>
        /// Show should follow a fill, because the navigation and info methods read the slot data
        /// the fill methods store.
        /// </summary>
        public void Show()
        {
            // Under the FoodNetwork game state the panel is moved to a fixed anchored position and
            // its buttons are switched off.
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.FoodNetwork))
            {
                ((RectTransform) transform).anchoredPosition = new Vector2(0, -190);
                // The true argument also includes inactive children, so every button goes, the
                // confirm button among them. The Accept input in Update still closes the panel
                // when allowProcessInput is set.
                foreach (var btn in GetComponentsInChildren<Button>(true))
                {
                    btn.gameObject.SetActive(false);
                }
            }

            gameObject.SetActive(true);
            // Clears any highlight left from the last display before the cursor is placed again.
            HideAllBorders();
            refreshInfoPanelAtStart = true;
        }


        /// <summary>
        /// A null score skips its row, so that row keeps whatever an earlier fill put there.
        /// </summary>
        public void SetMistakeGUI(ComponentDetailedScore taste, ComponentDetailedScore technical,
            ComponentDetailedScore temperature, int[] unwantedProductsIDs)
        {
            if (taste != null)
            {
                SetTasteMistakes(taste.ComponentBasicData.ComponentID.ToString(), taste.Worst3Tastes);
            }

            if (technical != null)
            {
                SetTechnicalMistakes(technical.ComponentBasicData.ComponentID.ToString(), technical.Worst3Technics,
                    unwantedProductsIDs);
            }

            if (temperature != null)
            {
                SetTemperatureMistakes(temperature.ComponentBasicData.ComponentID.ToString(),
                    temperature.Worst3Temperatures);
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
            // Clearing the flags makes any Show...Info call before the next fill log "Show before
            // set".
            TastesHaveBeenSet = TechnicalHaveBeenSet = TemperatureHaveBeenSet = false;
        }

        /// <summary>
        /// Not using screen anchors, so calculate offset position from mouse in function
        /// </summary>
        /// <returns></returns>
        private Vector3 MouseInfoPanelOffsetPosition()
        {
            // For example, at 1920 by 1080 with both fractions at 0.005, the offset is (-9.6, 5.4)
            // pixels. Mouse positions count from the bottom-left, so the panel sits slightly left
            // of and above the cursor.
            return new Vector3(-Screen.width * TasteInfoXOffsetInScreenWidthPercent,
                Screen.height * TasteInfoYOffsetInScreenHeightPercent, 0f);
        }

        /// <summary>
        /// Sets the infoPanel on the mouse position space
        /// </summary>
        private void PositionInfoPanel()
        {
            if (Game.Input.JoystickControl)
            {
                // The joystick position replaces the mouse position and gets no offset.
                TasteInfoTransform.position = JoystickTasteInfoPanelPosition;
            }
            else
            {
                TasteInfoTransform.position = Input.mousePosition + MouseInfoPanelOffsetPosition();
            }
        }

        public void OkButton()
        {
            HideMistakeGUI();
        }

        /// <summary>
        /// Turns off the highlight frame of every slot in all three rows; the icons themselves stay
        /// as they are.
        /// </summary>
        public void HideAllBorders()
        {
            foreach (var TasteImage in TasteImages)
            {
                TasteImage.Frame.enabled = false;
            }

            foreach (var TechnicalImage in TechnicalImages)
            {
                TechnicalImage.Frame.enabled = false;
            }

            foreach (var TemperatureImage in TemperatureImages)
            {
                TemperatureImage.Frame.enabled = false;
            }
        }

        /// <summary>
        /// The world position of the highlighted frame. It is updated whenever the cursor lands on
        /// an active icon and is only read from outside this class.
        /// </summary>
        public Vector2 HighlightPosition { get; private set; }

        /// <summary>
        /// Moves the cursor one step in the given direction, wrapping at the edges. If the target
        /// slot's icon is hidden, it picks another icon in that row or keeps stepping until it
        /// reaches an active one.
        /// </summary>
        private void MoveThroughtHighLightMatrix(Vector2 direction)
        {
            // Returns at once when slot 0 of every row is inactive, the empty-grid case, so none
            // of the recursive steps below start.
            if (!(TasteImages[0].MistakeImg.IsActive()) && !(TechnicalImages[0].MistakeImg.IsActive()) &&
                !(TemperatureImages[0].MistakeImg.IsActive())) return;

            bool moveRowIfNeccessary = true;
            // The column adds direction.x and the row subtracts direction.y, so pushing up moves
            // to a lower row index. For example, column 2 plus 1 gives 3 % 3 = 0, which wraps from
            // the right edge to the left.
            currentX = (currentX + (int) direction.x) % mistakesColumnsCount;
            currentY = (MistakeRow) (((int) currentY + -(int) direction.y) % mistakesRowsCount);

            // C#'s % keeps the sign of the dividend, so a negative result is shifted up by 3.
            // Moving up from Taste gives 0 - 1 = -1, which becomes 2, Temperature.
            currentX = currentX < 0 ? currentX + mistakesColumnsCount : currentX;
            currentY = (int) currentY < 0 ? currentY + mistakesRowsCount : currentY;

            GUIMistakeElement[] currentRow;

            switch (currentY)
            {
                case MistakeRow.Taste:
                    currentRow = TasteImages;
                    break;
                case MistakeRow.Technical:
                    currentRow = TechnicalImages;
                    break;
                case MistakeRow.Temperature:
                    currentRow = TemperatureImages;
                    break;
                default:
                    currentRow = new GUIMistakeElement[mistakesRowsCount];
                    break;
            }

            // The target slot's icon is active, so only its frame is lit and the highlight
            // position is recorded.
            if (currentRow[currentX].MistakeImg.IsActive())
            {
                HideAllBorders();
                currentRow[currentX].Frame.enabled = true;
                HighlightPosition = currentRow[currentX].Frame.rectTransform.position;
            }
            else
            {
                if (direction.y != 0)
                {
                    // The scan runs from right to left, and each active slot overwrites currentX,
                    // so the leftmost active icon ends highlighted. With slots 1 and 2 active, the
                    // cursor ends on 1.
                    for (int x = currentRow.Length - 1; x >= 0; x--)
                    {
                        if (currentRow[x].MistakeImg.IsActive())
                        {
                            currentX = x;

                            HideAllBorders();
                            currentRow[currentX].Frame.enabled = true;
                            HighlightPosition = currentRow[currentX].Frame.rectTransform.position;
                            moveRowIfNeccessary = false;
                        }
                    }

                    // The row has no active icon, so the cursor takes another step in the same
                    // vertical direction, to the next row.
                    if (moveRowIfNeccessary) MoveThroughtHighLightMatrix(direction);
                }

                if (direction.x != 0)
                {
                    // On a horizontal move the cursor keeps stepping along the row, wrapping,
                    // until it reaches an active slot.
                    MoveThroughtHighLightMatrix(direction);
                }
            }
        }

        private void ShowInfoPanelForIcon()
        {
            // With the row at None, no panel is shown.
            if (currentY == MistakeRow.Taste)
            {
                ShowTasteInfo(currentX);
            }
            else if (currentY == MistakeRow.Technical)
            {
                ShowTechnicalInfo(currentX);
            }
            else if (currentY == MistakeRow.Temperature)
            {
                ShowTemperaturInfo(currentX);
            }
        }

        public void HideInfo()
        {
            TasteInfoTransform.gameObject.SetActive(false);
            isTasteInfoVisible = false;
        }

        public void ShowInfo()
        {
            TasteInfoTransform.gameObject.SetActive(true);
            isTasteInfoVisible = true;
        }

        private void SetTasteMistakes(string compID, ComponentDetailedScore.WorstTaste[] taste)
        {
            TastesHaveBeenSet = true;

            tasteReasons = new ComponentDetailedScore.TasteFaultReason[mistakesColumnsCount];
            tasteProducts = new string[mistakesColumnsCount];
            // The header is set from the component id only when the row has at least one entry.
            if (taste.Length != 0)
            {
                TasteComponentText.text = Localization.Get($"component_{compID}");
            }
            else
            {
                TasteComponentText.text = Localization.Get("");
            }


            // Entries past the third are ignored. A null entry hides its slot and is stored as
            // reason None with product key "-1".
            for (int x = 0; (x < mistakesColumnsCount && x < taste.Length); x++)
            {
                if (taste[x] != null)
                {
                    TasteImages[x].gameObject.SetActive(true);
                    // The icon comes from the product group looked up by the entry's Id.
                    TasteImages[x].MistakeImg.sprite = ProductsManager.Me.GetProductGroup(taste[x].Id).icon;
                    tasteReasons[x] = taste[x].Reason;
                    tasteProducts[x] = taste[x].Id.ToString();
                }
                else
                {
                    TasteImages[x].gameObject.SetActive(false);
                    TasteImages[x].MistakeImg.sprite = null;
                    tasteReasons[x] = ComponentDetailedScore.TasteFaultReason.None;
                    tasteProducts[x] = "-1";
                }
            }

            // Clears the slots the input did not reach. With one entry, slots 1 and 2 are cleared;
            // with three or more entries this loop does not run.
            for (int x = taste.Length; x < mistakesColumnsCount; x++)
            {
                TasteImages[x].gameObject.SetActive(false);
                TasteImages[x].MistakeImg.sprite = null;
                tasteReasons[x] = ComponentDetailedScore.TasteFaultReason.None;
                tasteProducts[x] = "-1";
            }

            // Whether the row or the "perfect" object shows depends only on the array length, not
            // on how many entries are non-null.
            if (taste.Length == 0)
            {
                TasteRow.SetActive(false);
                TastePerfect.SetActive(true);
            }
            else
            {
                TasteRow.SetActive(true);
                TastePerfect.SetActive(false);
            }
        }

        /// <summary>
        /// The argument is a slot index from 0 to 2. The text is the coloured product name, a line
        /// break and one reason line.
        /// </summary>
        public void ShowTasteInfo(int slot)
        {
            if (!TastesHaveBeenSet) Debug.LogWarning("Show before set");

            // The key is built from the stored product id, so an empty slot gives "product_-1".
            var value = Localization.Get($"product_{tasteProducts[slot]}").FormatColor(ProductNameInPanelInfoColor) +
                        "\n";

            // Severity levels are merged: the four too-much levels share one text and the four
            // too-low levels share another. Reasons not listed here add nothing after the line
            // break.
            switch (tasteReasons[slot])
            {
                case ComponentDetailedScore.TasteFaultReason.CompletelyTooMuch:
                case ComponentDetailedScore.TasteFaultReason.HighlyTooMuch:
                case ComponentDetailedScore.TasteFaultReason.AverageTooMuch:
                case ComponentDetailedScore.TasteFaultReason.LittleTooMuch:
                    value += Localization.Get("TOO_MUCH");
                    break;
                case ComponentDetailedScore.TasteFaultReason.Perfect:
                    value += Localization.Get("");
                    break;
                case ComponentDetailedScore.TasteFaultReason.LittleTooLow:
                case ComponentDetailedScore.TasteFaultReason.AverageTooLow:
                case ComponentDetailedScore.TasteFaultReason.HiglyTooLow:
                case ComponentDetailedScore.TasteFaultReason.CompletelyTooLow:
                    value += Localization.Get("NOT_ENOUGHT");
                    break;
                case ComponentDetailedScore.TasteFaultReason.None:
                    value += Localization.Get("");
                    break;
                case ComponentDetailedScore.TasteFaultReason.Unwanted:
                    value += Localization.Get("UNWANTED");
                    break;
                default:
                    break;
            }

            TasteInfoText.text = value;

            // The panel is placed before it is activated, so it does not appear at its old
            // position first.
            PositionInfoPanel();
            TasteInfoTransform.gameObject.SetActive(true);
            isTasteInfoVisible = true;
        }

        /// <summary>
        /// Unwanted products take the leading slots, technical entries fill the slots after them,
        /// and then the row or its "perfect" object is chosen.
        /// </summary>
        private void SetTechnicalMistakes(string compID, ComponentDetailedScore.WorstTechnic[] technical,
            int[] unwantedProductsIDs)
        {
            technicalReasons = new ComponentDetailedScore.BadTechnicDetails[mistakesColumnsCount];
            technicalProducts = new string[mistakesColumnsCount];

            // The header depends only on the technical array, so unwanted products alone do not
            // set it from the component id.
            if (technical.Length != 0)
            {
                TechnicalComponentText.text = Localization.Get($"component_{compID}");
            }
            else
            {
                TechnicalComponentText.text = Localization.Get("");
            }

            // The counts are passed by ref so that each later step knows how many slots the
            // earlier steps used.
            var unwantedMistakesCount = 0;
            var technicalMistakesCount = 0;

            //add unwanted products
            ProcessUnwanted(ref unwantedMistakesCount, ref unwantedProductsIDs);

            //add technical products
            ProcessTechnical(ref technical, ref technicalMistakesCount, unwantedMistakesCount);

            //add empty slots
            ProcessEmptySlots(ref technical, unwantedMistakesCount, technicalMistakesCount);
            TechnicalHaveBeenSet = true;
        }

        /// <summary>
        /// Up to three unwanted ids fill slots from 0 in order, and each slot is made active. Each
        /// stored details object sets only one Value field to 0.
        /// </summary>
        private void ProcessUnwanted(ref int addedUnwanted, ref int[] unwantedProductsIDs)
        {
            // Ids past the third are ignored, and addedUnwanted grows by one for each slot filled.
            for (int x = 0; (x < mistakesColumnsCount && x < unwantedProductsIDs.Length); x++)
            {
                TechnicalImages[x].gameObject.SetActive(true);

                if (unwantedProductsIDs[x] == UnhealthyProductID)
                {
                    TechnicalImages[x].MistakeImg.sprite = UnhealthyProductSprite;
                    technicalReasons[x] = new ComponentDetailedScore.BadTechnicDetails
                        {UnhealthyProductValue = 0f};
                    technicalProducts[x] = UnhealthyProductStringID;
                }
                else
                {
                    TechnicalImages[x].MistakeImg.sprite =
                        ProductsManager.Me.GetProductGroup(unwantedProductsIDs[x]).icon;
                    // A value of 0 passes ShouldConsiderMistakeValue, so the info panel for this
                    // slot shows the UNWANTED line.
                    technicalReasons[x] = new ComponentDetailedScore.BadTechnicDetails
                        {UnwantedProductValue = 0f};
                    technicalProducts[x] = unwantedProductsIDs[x].ToString();
                }

                addedUnwanted++;
            }
        }

        /// <summary>
        /// The fill starts at the first slot not taken by an unwanted product, and the technical
        /// entries follow in order from there.
        /// </summary>
        private void ProcessTechnical(ref ComponentDetailedScore.WorstTechnic[] technical,
            ref int technicalMistakesCount, int unwantedCount)
        {
            for (var x = unwantedCount; x < mistakesColumnsCount; x++)
            {
                int t = x - unwantedCount;
                if (t < technical.Length && technical[t] != null)
                {
                    TechnicalImages[x].gameObject.SetActive(true);
                    TechnicalImages[x].MistakeImg.sprite = ProductsManager.Me.GetProductGroup(technical[t].Id).icon;
                    if (technical[t].BadTech != null)
                    {
                        // The stored details are the entry's own BadTech object, whose Value
                        // fields decide which lines the info panel lists.
                        technicalReasons[x] = technical[t].BadTech;
                    }
                    else
                    {
                        // Without details the info panel lists the product alone.
                        technicalReasons[x] = new ComponentDetailedScore.BadTechnicDetails {};
                    }

                    technicalProducts[x] = technical[t].Id.ToString();
                    technicalMistakesCount++;
                }
                else
                {
                    TechnicalImages[x].gameObject.SetActive(false);
                    TechnicalImages[x].MistakeImg.sprite = null;
                    // An empty slot gets a details object with no fields set, and product key
                    // "-1".
                    technicalReasons[x] = new ComponentDetailedScore.BadTechnicDetails {};
                    technicalProducts[x] = "-1";
                }
            }
        }

        private void ProcessEmptySlots(ref ComponentDetailedScore.WorstTechnic[] technical, int unwantedCount,
            int technicalMistakesCount)
        {
            // The "perfect" object is shown only when the technical array is empty and no slot was
            // filled by either step.
            if (technical.Length == 0 && unwantedCount + technicalMistakesCount == 0)
            {
                TechnicalRow.SetActive(false);
                TechnicalPerfect.SetActive(true);
            }
            else
            {
                TechnicalRow.SetActive(true);
                TechnicalPerfect.SetActive(false);
            }
        }

        /// <summary>
        /// The argument is a slot index. The product name has no trailing line break, and each
        /// value that counts as a mistake adds its own line, in this fixed order, so one icon can
        /// list several faults.
        /// </summary>
        public void ShowTechnicalInfo(int slot)
        {
            if (!TechnicalHaveBeenSet) Debug.LogWarning("Show before set");

            var value = Localization.Get($"product_{technicalProducts[slot]}").FormatColor(ProductNameInPanelInfoColor);

            if (ShouldConsiderMistakeValue(technicalReasons[slot].BadlyChoopedPortionsValue))
            {
                value += "\n";
                value += Localization.Get("BAD_CUT");
            }

            if (ShouldConsiderMistakeValue(technicalReasons[slot].UsedBadAmoutOfProductValue))
            {
                value += "\n";
                value += Localization.Get("BAD_AMOUNT");
            }

            if (ShouldConsiderMistakeValue(technicalReasons[slot].BadKitchenApplianceValue))
            {
                value += "\n";
                value += Localization.Get("WR_KITCHEN_APP");
            }

            if (ShouldConsiderMistakeValue(technicalReasons[slot].UnwantedProductValue))
            {
                value += "\n";
                value += Localization.Get("UNWANTED");
            }

            if (ShouldConsiderMistakeValue(technicalReasons[slot].MissingProductValue))
            {
                value += "\n";
                value += Localization.Get("MISSING_PRDCT");
            }

            TasteInfoText.text = value;

            PositionInfoPanel();
            TasteInfoTransform.gameObject.SetActive(true);
            isTasteInfoVisible = true;
        }

        /// <summary>
        /// Works like SetTasteMistakes: up to three entries, null or missing slots cleared to None
        /// and "-1", and the row chosen by array length alone.
        /// </summary>
        private void SetTemperatureMistakes(string compID, ComponentDetailedScore.WorstTemperature[] temperature)
        {
            TemperatureHaveBeenSet = true;
            temperatureReasons = new ComponentDetailedScore.TemperatureFaultReason[mistakesColumnsCount];
            temperatureProducts = new string[mistakesColumnsCount];

            if (temperature.Length != 0)
            {
                TemperatureComponentText.text = Localization.Get($"component_{compID}");
            }
            else
            {
                TemperatureComponentText.text = Localization.Get("");
            }

            for (int x = 0; (x < mistakesColumnsCount && x < temperature.Length); x++)
            {
                if (temperature[x] != null)
                {
                    TemperatureImages[x].gameObject.SetActive(true);
                    TemperatureImages[x].MistakeImg.sprite =
                        ProductsManager.Me.GetProductGroup(temperature[x].Id).icon;
                    temperatureReasons[x] = temperature[x].Reason;
                    temperatureProducts[x] = temperature[x].Id.ToString();
                }
                else
                {
                    TemperatureImages[x].gameObject.SetActive(false);
                    TemperatureImages[x].MistakeImg.sprite = null;
                    temperatureReasons[x] = ComponentDetailedScore.TemperatureFaultReason.None;
                    temperatureProducts[x] = "-1";
                }
            }

            for (int x = temperature.Length; x < mistakesColumnsCount; x++)
            {
                TemperatureImages[x].gameObject.SetActive(false);
                TemperatureImages[x].MistakeImg.sprite = null;
                temperatureReasons[x] = ComponentDetailedScore.TemperatureFaultReason.None;
                temperatureProducts[x] = "-1";
            }

            if (temperature.Length == 0)
            {
                TemperatureRow.SetActive(false);
                TemperaturePerfect.SetActive(true);
            }
            else
            {
                TemperatureRow.SetActive(true);
                TemperaturePerfect.SetActive(false);
            }
        }

        /// <summary>
        /// The text is the coloured product name, a line break and at most one temperature line for
        /// the slot.
        /// </summary>
        public void ShowTemperaturInfo(int slot)
        {
            if (!TemperatureHaveBeenSet) Debug.LogWarning("Show before set");

            var value = Localization.Get($"product_{temperatureProducts[slot]}").FormatColor(ProductNameInPanelInfoColor) +
                        "\n";

            // Only TooHot and TooCold give a specific text. Reasons not listed here add nothing
            // after the line break.
            switch (temperatureReasons[slot])
            {
                case ComponentDetailedScore.TemperatureFaultReason.None:
                    value += Localization.Get("");
                    break;
                case ComponentDetailedScore.TemperatureFaultReason.TooHot:
                    value += Localization.Get("TOO_HOT");
                    break;
                case ComponentDetailedScore.TemperatureFaultReason.TooCold:
                    value += Localization.Get("TOO_COLD");
                    break;
                default:
                    break;
            }


            TasteInfoText.text = value;

            PositionInfoPanel();
            TasteInfoTransform.gameObject.SetActive(true);
            isTasteInfoVisible = true;
        }

        /// <summary>
        /// A comparison for sorting taste arrays so that the larger total shortfall comes first. It
        /// never returns 0; equal totals return 1.
        /// </summary>
        public static int HelperTasteSortMethod(ComponentDetailedScore.WorstTaste[] WT1,
            ComponentDetailedScore.WorstTaste[] WT2)
        {
            if (TasteScoreToCompare(WT1) > TasteScoreToCompare(WT2))
                return -1;

            return 1;
        }

        /// <summary>
        /// Sums (1 - Score) * ScoreWeight over entries whose Id is not -1, and every entry must be
        /// non-null. For example, Score 0.75 with weight 2 gives 0.5, and Score 0.5 with weight 1
        /// adds 0.5, for a total of 1.0.
        /// </summary>
        private static float TasteScoreToCompare(ComponentDetailedScore.WorstTaste[] WT)
        {
            float score = 0;
            foreach (var WTOne in WT)
            {
                if (WTOne.Id != -1)
                    score += (1 - WTOne.Score) * WTOne.ScoreWeight;
            }

            return score;
        }

        /// <summary>
        /// Values below 1 count as mistakes, except -1. For example, 0 and 0.4 count, while 1 and
        /// -1 do not.
        /// </summary>
        private bool ShouldConsiderMistakeValue(float value)
        {
            return (value < 1 && value != -1);
        }
    }
}
