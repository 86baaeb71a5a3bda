namespace Shelter.GUI
{
    /// <summary>The shelter screens' shared input questions.</summary>
    public static class ShelterInputUtils
    {
        /// <summary>Whether the player pressed back on a pad or cancel this frame.</summary>
        public static bool BackOrClose()
        {
            return Game.Input.ShelterHandbookBack.GetButtonDown() || Game.Input.UICancel.GetButtonDown();
        }
    }
}
