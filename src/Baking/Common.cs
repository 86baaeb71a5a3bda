/*
 * The baking kitchen's fixed IDs and keys: the batter product and the name of a home-made dough.
 */
namespace Baking
{
    public static class Common
    {
        public static int BatterID => Game.Configurations.Baking.BatterID;
        public const string HomeMadeLockKey = "baking_homemade_dough";
    }
}
