/*
 * Checks that resetting products leaves only the starting set visible, and that unlocking one
 * product also unlocks and shows a connected one and gives the intercom something to show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StandardProductsTests
{
    /// <summary>
    /// Passing true makes the search include inactive objects, which matters because the hidden
    /// products are the ones looked up; the first product whose group id matches is used.
    /// </summary>
    private static GameObject ProductObject(int id) =>
        Object.FindObjectsOfType<Product>(true).First(p => p.group.id == id).gameObject;

    [Fact]
    public void ResetHidesProductsNotUnlockedAndUnlockingShowsThemWithTheirConnectedOnes()
    {
        KitchenRun.Start();
        var products = (StandardProductsManager)TemporalSingleton<ProductsManager>.Me;
        TemporalSingleton<RecipesManager>.Me.knownRecipes.Clear();

        products.ResetProducts();
        // With the known recipes cleared, the reset leaves ids 6, 1 and 2 available, in that
        // order.
        Assert.Equal(new[] { 6, 1, 2 }, products.GetAvailableProductsIDs());
        Assert.False(ProductObject(3).activeSelf);

        products.UnlockProduct(3, true);

        Assert.True(products.IsProductUnlocked(4));
        Assert.True(ProductObject(3).activeSelf);
        Assert.True(ProductObject(4).activeSelf);
        Assert.True(CS.GUI.GUIKitchen.Me.intercom.HasSomethingToShow);
    }
}
