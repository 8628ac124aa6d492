namespace LS.Models
{
    /// <summary>A language of the console (tsysLanguages): the names it is listed under and whether users may pick it.</summary>
    public class LanguageModel
    {
        public int LanguageId { get; set; }
        public int Id => LanguageId;
        public string Name { get; set; }
        public string EnglishName { get; set; }
        public bool Enabled { get; set; }
        /// <summary>What tells two languages apart (the id), as the language pickers compare them.</summary>
        public string Code => LanguageId.ToString();
    }
}
