/*
 * String helpers that take prefixes and substrings without throwing on short or null input, plus
 * single-character conversions to and from numeric codes.
 */
using System.Text;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class MyStrings
    {
		public static string Left(string input, int length)
		{
			// Null is treated as empty, so the only case that throws is a negative length.
			input ??= string.Empty;
			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "Parameter cannot be less than 0.");
			}
			if (length == 0 || input.Length == 0)
			{
				return string.Empty;
			}
			if (input.Length > length)
			{
				return input.Substring(0, length);
			}
			return input;
		}
		public static string Mid(string input, int startIndex, int length)
		{
			string result = string.Empty;
			// A start at or past the end yields an empty string. An overlong length is clamped:
			// "abcde" with start 3 and length 10 uses length 2 and returns "de".
			if (input != null && input.Length > 0 && startIndex < input.Length)
			{
				if (startIndex + length > input.Length)
				{
					length = input.Length - startIndex;
				}
				result = input.Substring(startIndex, length);
			}
			return result;
		}

		public static string Mid(string input, int startIndex)
		{
			if (input != null && input.Length > 0 && startIndex < input.Length)
			{
				return input.Substring(startIndex);
			}
			return string.Empty;
		}

		public static char Chr(int i)
        {
            return (char)i;
        }
        public static short Asc(string input)
        {
            // Returns the first byte the input encodes to under Encoding.Default, so a multi-byte
            // character contributes only its first byte. An empty input has no byte at index 0.
            return Encoding.Default.GetBytes(input)[0];
        }
    }
}
