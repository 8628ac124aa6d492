/*
 * Abstract base so callers can catch every Unix sensor exception together; the constructors pass
 * the message and inner exception through.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public abstract class UnixException : Exception
{
    protected UnixException()
    {
    }

    protected UnixException(string message) : base(message)
    {
    }

    protected UnixException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
