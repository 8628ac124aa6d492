/*
 * Codes for failures opening, switching or closing network namespace file descriptors, carried by
 * NetworkNamespaceException.
 */
namespace Miletra.NetworkNamespace.Exceptions;
public enum NetworkNamespaceErrorCode
{
    NetworkNamespaceError = -1,
    Success = 0,
    OpenFileDescriptorError = 1,
    CloseFileDescriptorError = 2,
    SetNamespaceError = 3
}
