// WR-13: text replacement the custom OID scanning MIB object dialog uses on a definition's syntax clause.
using System;

namespace LS
{
    public static partial class Strings
    {
        /// <summary>Each occurrence of each of <paramref name="values"/> in <paramref name="text"/> replaced by what <paramref name="replace"/> makes of it.</summary>
        public static string ReplaceAll(string text, string[] values, Func<string, string> replace)
        {
            if (string.IsNullOrEmpty(text)) return text;
            foreach (var value in values) text = text.Replace(value, replace(value));
            return text;
        }

        /// <summary>Each occurrence of each of <paramref name="values"/> in <paramref name="text"/> replaced by <paramref name="replacement"/>.</summary>
        public static string ReplaceAll(string text, string[] values, string replacement) => ReplaceAll(text, values, _ => replacement);
    }
}
