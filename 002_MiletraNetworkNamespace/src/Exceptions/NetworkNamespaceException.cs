namespace Miletra.NetworkNamespace.Exceptions;
/// <summary>
/// Exception thrown for failures related to network namespaces.
/// </summary>
public class NetworkNamespaceException : Exception
{
    /// <summary>
    /// The error code associated with the exception.
    /// </summary>
    public NetworkNamespaceErrorCode ErrorCode { get; set; }
    /// <summary>
    /// Initializes a new instance of the <see cref="NetworkNamespaceException"/> class with a specified error code and message.
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="message"></param>
    internal NetworkNamespaceException(NetworkNamespaceErrorCode errorCode, string message) : base(message)
    {
        // The code is kept apart from the message so callers can branch on the kind of failure
        // without parsing text.
        ErrorCode = errorCode;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="NetworkNamespaceException"/> class with a specified error code, message, and inner exception.
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="message"></param>
    /// <param name="innerException"></param>
    internal NetworkNamespaceException(NetworkNamespaceErrorCode errorCode, string message, Exception innerException) : base(message, innerException)
    {
        // Same as the two-argument constructor, but also keeps the underlying exception as
        // InnerException; the helper shown here only uses the two-argument form.
        ErrorCode = errorCode;
    }
}
