/*
 * Returns the text of a value's DescriptionAttribute. It falls back to the value's ToString when
 * no matching field or attribute exists, and to an empty string for null.
 */
using System.ComponentModel;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class EnumHelper
    {
        public static string GetDescription<T>(this T value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Looks up a public field named after the value's text. For an enum member that text
            // is the member name, so this finds the member's field.
            var fi = value.GetType().GetField(value.ToString() ?? string.Empty);
            if (fi == null)
            {
                return value.ToString() ?? string.Empty;
            }
            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // When several Description attributes are present, only the first is used.
            var text = attributes.Length == 0 ? value.ToString() : attributes[0].Description;
            return text ?? string.Empty;
        }
    }
}
