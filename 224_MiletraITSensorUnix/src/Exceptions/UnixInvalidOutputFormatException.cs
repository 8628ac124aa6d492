/*
 * Exception for unexpected command output; the string constructor appends the offending command to
 * a fixed message.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixInvalidOutputFormatException : UnixException
{
    public UnixInvalidOutputFormatException()
    {
    }

    public UnixInvalidOutputFormatException(string command)
        : base("Invalid command output format on remote server for command: " + command)
    {
    }
}
