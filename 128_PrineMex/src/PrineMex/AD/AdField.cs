/*
 * Describes how one directory attribute maps to an SQL column, with an optional length cap that
 * Trim applies to string values.
 */
namespace PrineMex.AD
{
    using PrineMex.Utilities.Strings;

    public class AdField
    {
        public AdField(string adName, string sqlName, int sqlMaxLength = 0)
        {
            ADName = adName;
            SQLName = sqlName;
            SQLMaxLength = sqlMaxLength;
        }

        public string ADName { get; }

        public string SQLName { get; }

        public int SQLMaxLength { get; }

        /// <summary>
        /// A cap of zero or below, or a non-string value, returns the input unchanged. Otherwise
        /// the whitespace-trimmed text and the cap go to MyStrings.Left.
        /// </summary>
        public object Trim(object o)
        {
            if (SQLMaxLength > 0 && o is string s)
            {
                return MyStrings.Left(s.Trim(), SQLMaxLength);
            }

            return o;
        }
    }
}
