/*
 * UnixException subclass with no message, for a command that was not found.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixCommandNotFoundException : UnixException
{
    public UnixCommandNotFoundException()
    {
    }
}
