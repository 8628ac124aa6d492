using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>Picks an item's name in a language (a LS.Enums.Language, or null for the signed-in user's), else its own name.</summary>
    internal static class HelpdeskNames
    {
        public static string Translate(Dictionary<int, string> translations, string name, object lang)
        {
            var id = lang is LS.Enums.Language l ? (int)l : (int)User.Current().Lang;
            return translations != null && translations.TryGetValue(id, out var t) && !string.IsNullOrEmpty(t) ? t : name;
        }
    }
}
