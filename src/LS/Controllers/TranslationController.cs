// The console's languages as the translations screen lists them, and the default language: the one texts are written in first
// (knowledge base articles keep their own text in it).
using System.Linq;
using LS.Models;

namespace LS.Controllers
{
    public static class TranslationController
    {
        public static System.Collections.Generic.Dictionary<int, LanguageModel> GetAllLanguages() => LanguageController.GetCachedLanguages();

        public static LanguageModel GetDefaultLanguage() =>
            LanguageController.GetCachedLanguages().Values.FirstOrDefault(l => l.LanguageId == (int)Enums.Language.English)
            ?? new LanguageModel { LanguageId = (int)Enums.Language.English, Name = "English", EnglishName = "English", Enabled = true };
    }
}
