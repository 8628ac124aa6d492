/*
 * An exception type with the three usual constructors, each forwarding unchanged to Exception.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities.Exceptions
{
    public class DecryptionException : Exception
    {
        public DecryptionException() { }

        public DecryptionException(string message)
            : base(message) { }

        public DecryptionException(string message, Exception inner)
            : base(message, inner) { }
    }
}
