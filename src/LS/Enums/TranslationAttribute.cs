namespace LS.Enums
{
    /// <summary>Which attribute of a cached helpdesk item (ticket type, state) a page asks for.</summary>
    public enum TranslationAttribute
    {
        Name, NAME = Name, LocalName = Name, Type = Name,
        Icon, ICON = Icon, SpriteIconURL = Icon, SpriteIconURL16 = Icon,
        Username, UserDomain,
        Color, COLOR = Color, ColorCode = Color,
    }
}
