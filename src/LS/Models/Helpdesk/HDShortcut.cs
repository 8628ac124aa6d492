namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk keyboard shortcut (htblshortcuts): which action (ShortcutID) and its key code.</summary>
    public class HDShortcut
    {
        public int ShortcutID { get; set; }
        public string Code { get; set; }
        /// <summary>What the shortcut does (htblshortcuts.Effect), shown translated.</summary>
        public string Effect { get; set; }
        /// <summary>The key as the shortcut list shows it.</summary>
        public string Key => Code;
        public string GetEffectTranslation() => Tr.Do(Effect ?? "");

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Code", "Effect" };
        public string[] GetToStringPropertyValues() => new[] { ShortcutID.ToString(), Code ?? "", Effect ?? "" };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
