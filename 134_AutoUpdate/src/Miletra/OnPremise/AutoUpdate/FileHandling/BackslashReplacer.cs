using System.Text;

namespace Miletra.OnPremise.AutoUpdate.FileHandling
{
    internal class BackslashReplacer : UTF8Encoding
    {
        /// <inheritdoc />
        public BackslashReplacer() : base(true)
        {
        }

        /// <inheritdoc />
        public override byte[] GetBytes(string s)
        {
            return base.GetBytes(DoBackslashReplace(s));
        }

        /// <inheritdoc />
        public override string GetString(byte[] bytes)
        {
            return DoBackslashReplace(base.GetString(bytes));
        }

        private static string DoBackslashReplace(string replacedString)
        {
            return replacedString.Replace('\\', '/');
        }
    }
}
