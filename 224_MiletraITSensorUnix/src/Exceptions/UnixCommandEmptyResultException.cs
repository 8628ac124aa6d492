/*
 * Exception with a fixed message for command output that left nothing to parse.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixCommandEmptyResultException : UnixException
{
    public UnixCommandEmptyResultException() : base("There is no data to parse in the hashtable. This may be due to the command being entered incorrectly.")
    {
    }
}
