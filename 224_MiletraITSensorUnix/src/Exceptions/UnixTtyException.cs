/*
 * Exception with a fixed message for scans that need an interactive TTY the configured user cannot
 * provide.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixTtyException : UnixException
{
    public UnixTtyException()
        : base(
            "Some scans require interactive TTY for some sudo commands. This scans cannot be run with the provided user.")
    {
    }
}
