namespace PrineMex.Logging;

public static partial class Extensions
{
    /// <summary>The message of the innermost exception.</summary>
    public static string GetInnermostExceptionMessage(this Exception exception)
    {
        while (exception?.InnerException != null) exception = exception.InnerException;
        return exception?.Message;
    }

    /// <summary>The message of a WMI error's innermost exception, after the caller's text when it gives one.</summary>
    public static string GetInnermostExceptionMessage(this System.Management.ManagementException value, string arg0) =>
        (string.IsNullOrEmpty(arg0) ? string.Empty : arg0 + " ") + GetInnermostExceptionMessage((Exception)value);
}
