/*
 * Exception type carrying a message and the inner exception it wraps.
 */
namespace Miletra.EF.Toolkit;
public class UpdateConcurrencyException : Exception
{
    public UpdateConcurrencyException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
