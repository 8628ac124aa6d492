/*
 * Contract with two checks that report a rejected result by throwing rather than by returning a
 * value.
 */
namespace Miletra.IT.Sensor.Unix.Interfaces.Validators;

public interface ICommonCommandsValidator
{
    void ValidateCommandHasEmptyResult(string commandResult);
    void ValidateStatusCode(int? statusCode);
}
