/*
 * Turns command results into exceptions. Blank output is rejected, and exit codes are mapped to
 * specific failures, with a missing code letting the result pass.
 */
using Miletra.IT.Sensor.Unix.Exceptions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Validators;

public class CommonCommandsValidator : ICommonCommandsValidator
{
    public void ValidateCommandHasEmptyResult(string commandResult)
    {
        if (string.IsNullOrWhiteSpace(commandResult))
        {
            throw new UnixCommandEmptyResultException();
        }
    }

    public void ValidateStatusCode(int? statusCode)
    {
        // A null status means no code was reported, and it passes unchecked.
        if (statusCode is null)
        {
            return;
        }

        // In the shell, 126 means the command could not be executed and 127 means it was not
        // found; any other non-zero code falls through to the generic exception.
        if (statusCode == 126)
        {
            throw new UnixMissingPermissionsException();
        }

        if (statusCode == 127)
        {
            throw new UnixCommandNotFoundException();
        }

        if (statusCode != 0)
        {
            throw new UnixInvalidStatusCodeException(statusCode.Value);
        }
    }
}
