/*
 * Adds an add-on ownership check to a game mode screen. After the base setup, Show asks the
 * platform whether DlcID is purchased and rewires the play button either to buy or to play.
 * Subclasses set DlcID before calling Show and extend the two view methods to lock or unlock their
 * own controls.
 */
namespace CS.GUI.GameModes
{
    using BC.GamingPlatforms;

    public class GUIDLCGameMode: GUIGameMode
    {
        private const string PLAY = "play";
        private const string BUY = "boxofstuff_buy";
        
        /// <summary>
        /// When this is false, or DlcID is empty, Show always uses the play view.
        /// </summary>
        public bool ShouldCheckDlcStatus { get; set; } = true;
        public string DlcID { get; set; } = string.Empty;

        public override void Show()
        {
            base.Show();
            if (ShouldCheckDlcStatus && !string.IsNullOrEmpty(this.DlcID))
            {
                this.playButton?.onClick.RemoveAllListeners();
                // The buy view appears unless the query succeeds and reports the add-on as owned,
                // so a failed query also shows buy.
                if (!GamingPlatformManager.InAppPurchases.IsDlcPurchased(this.DlcID, out bool result) || !result)
                {
                    this.ShowBuyView();
                }
                else
                {
                    this.ShowPlayView();
                }
            }
            else
            {
                this.ShowPlayView();
            }
        }
        public override void Hide()
        {
            base.Hide();
            // Resets the label so it reads play again even if the screen was left in buy view.
            playButton?.SetText(PLAY);
        }
        
        protected virtual void ShowBuyView()
        {
            this.playButton?.SetText(BUY);
            // Removing the listeners first keeps a single action on the button across repeated
            // Show calls.
            this.playButton?.onClick.RemoveAllListeners();
            this.playButton?.onClick.AddListener(this.BuyDLC);
        }
        
        protected virtual void ShowPlayView()
        {
            this.playButton?.SetText(PLAY);
            this.playButton?.onClick.RemoveAllListeners();
            this.playButton?.onClick.AddListener(this.Play);
        }

        public void BuyDLC()
        {
            // Does not switch the view itself; ownership is checked again on the next Show.
            GamingPlatformManager.InAppPurchases.PurchaseDlc(this.DlcID);
        }
    }
}
