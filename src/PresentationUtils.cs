using UnityEngine;

/// <summary>
/// Easing curves for the game's panels, and how products are shown in them.
/// </summary>
public static class PresentationUtils
{
    /// <summary>
    /// Eases t (0 to 1) with a sine raised to the power, holding 0 over the first margin and 1 over
    /// the last margin of the range.
    /// </summary>
    public static float SinPow01WithMargins(float t, float power, float startMargin, float endMargin)
    {
        float inner = Mathf.InverseLerp(startMargin, 1f - endMargin, t);
        return Mathf.Pow(Mathf.Sin(inner * Mathf.PI * 0.5f), power);
    }

    /// <summary>The product group's icon; its tint is plain white.</summary>
    public static void GetIcon(ProductGroup productGroup, out Sprite icon, out Color color)
    {
        icon = productGroup != null ? productGroup.icon : null;
        color = Color.white;
    }

    /// <summary>
    /// An amount of a product as a number and its unit: liquids in millilitres, spices in grams to
    /// one decimal, other products in whole grams.
    /// </summary>
    public static string GetProductCountString(out string suffix, float amount, bool isLiquid, bool isSpice)
    {
        suffix = isLiquid ? "ml" : "g";
        return isSpice && !isLiquid ? amount.ToString("0.0") : amount.ToString("0");
    }

    /// <summary>An amount of the group's product with its unit, followed by the extra text.</summary>
    public static string GetProductCountString(ProductGroup productGroup, float amount, string extra, bool ignoreNotSpiceMultiply)
    {
        string count = GetProductCountString(out string suffix, amount, productGroup.type.Is(ProductType.Liquid), productGroup.type.Is(ProductType.Spice));
        return count + suffix + extra;
    }

    /// <summary>An amount with its unit, millilitres for a liquid and grams otherwise, then the extra text.</summary>
    public static string GetProductCountString(float amount, bool isLiquid, bool isSpice = false, string extra = "", bool ignoreNotSpiceMultiply = false)
    {
        return GetProductCountString(out string suffix, amount, isLiquid, isSpice) + suffix + extra;
    }

    /// <summary>A tool's icon; the linked icon (of the place it goes to) is none here.</summary>
    public static void GetIcon(Tool tool, out Sprite icon, out Sprite linkedIcon)
    {
        icon = (tool as MovableTool)?.icon;
        linkedIcon = null;
    }

    public static Sprite GetIcon(MovableTool tool) => tool.icon;

    public static float GetPrice(ICost content) => content.Cost;

    /// <summary>A product's price, less the player's product-price skill.</summary>
    public static float GetPrice(Product product) =>
        Prices.GetPrice(product.ID, AssetBundleType.PRODUCT) * (SkillSystem.GetSkill<BetterProductPrices>()?.GetMultipler() ?? 1f);

    public static bool CanAfford(float price) => price <= (Game.CurrentGameService?.Cash ?? 0f);
}
