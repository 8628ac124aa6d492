namespace LS.Enums
{
    /// <summary>Languages of the console (a user's Lang; tsysTranslations.Language).</summary>
    public enum Language { English = 0, Dutch = 1, es = 2, en_uk = 3 }
}
