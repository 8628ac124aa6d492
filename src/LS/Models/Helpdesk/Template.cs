namespace LS.Models.Helpdesk
{
    /// <summary>A ticket text template (htbltemplates): its name, text and category.</summary>
    public class Template
    {
        public int TemplateID { get; set; }
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public TemplateCategory Category { get; set; } = new TemplateCategory();
        public TranslationDictionary NameTranslations { get; set; } = new TranslationDictionary();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);
    }
}
