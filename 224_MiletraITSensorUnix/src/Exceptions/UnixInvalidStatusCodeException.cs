/*
 * Exception for a rejected status code; the int constructor puts the code into the message.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixInvalidStatusCodeException : UnixException
{
    public UnixInvalidStatusCodeException()
    {
    }

    public UnixInvalidStatusCodeException(int statusCode) : base($"Invalid status code {statusCode}")
    {
    }
}
