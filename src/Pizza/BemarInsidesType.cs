/*
 * How a product goes into a bain-marie: grated, sliced or whole.
 */
namespace Pizza
{
    public enum BemarInsidesType
    {
        Grated,
        Sliced,
        Whole,
    }
}
