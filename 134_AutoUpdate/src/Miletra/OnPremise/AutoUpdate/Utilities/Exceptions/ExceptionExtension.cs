/*
 * Follows an exception's InnerException chain to its deepest link and returns that link's message.
 * When the caller supplies text, it goes on its own line before the message.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities.Exceptions
{
    public static class ExceptionExtension
    {
        public static string GetInnermostExceptionMessage(this Exception e, string message = "")
        {
            var innerMost = GetInnermostException(e);
            // innerMost has no InnerException by construction, so this always resolves to
            // innerMost.Message.
            var eMessage = innerMost.InnerException?.Message ?? innerMost.Message ?? "";
            if(!string.IsNullOrEmpty(message))
            {
                return message + Environment.NewLine + eMessage;
            }
            return eMessage;
        }
        public static Exception GetInnermostException(this Exception e)
        {
            while (e.InnerException != null)
                e = e.InnerException;
            return e;
        }
    }
}
