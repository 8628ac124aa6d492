namespace PrineMex.Logging;

public static partial class Extensions
{
    /// <summary>The message of the innermost exception.</summary>
    public static string GetInnermostExceptionMessage(this Exception exception)
    {
        while (exception?.InnerException != null) exception = exception.InnerException;
        return exception?.Message;
    }
}
