/*
 * The game's texts by key, read from the English table that ships with the game
 * (Localization/English.txt: one "key<TAB>text" a line). A key the table lacks is its own text.
 */
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
    private static Dictionary<string, string> table;

    /// <summary>The player's language; the game ships its English texts.</summary>
    public static string language = "English";

    /// <summary>Raised with the new language when the player changes it.</summary>
    public static event Action<string> OnLanguageChange;

    public static string Get(Recipe recipe)
    {
        return Get("recipe_" + recipe.ID);
    }

    public static string Get(ProductGroup productGroup)
    {
        return Get("product_" + productGroup.id);
    }

    public static string Get(string key)
    {
        if (table == null)
        {
            Load();
        }

        return key != null && table.TryGetValue(key, out var text) ? text : key;
    }

    /// <summary>The key's text with the arguments put into its placeholders.</summary>
    public static string Format(string key, params object[] args)
    {
        return string.Format(Get(key), args);
    }

    private static void Load()
    {
        table = new Dictionary<string, string>();
        using (Stream stream = typeof(Localization).Assembly.GetManifestResourceStream("Localization.English.txt"))
        using (var reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    table[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                }
            }
        }
    }
}
