using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>An item's names by language id, which the pages also look up by the user's LS.Enums.Language.</summary>
    public class TranslationDictionary : Dictionary<int, string>
    {
        public bool ContainsKey(LS.Enums.Language language) => ContainsKey((int)language);
        public string this[LS.Enums.Language language] { get => this[(int)language]; set => this[(int)language] = value; }
    }
}
