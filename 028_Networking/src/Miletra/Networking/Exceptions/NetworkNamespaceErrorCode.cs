/*
 * Result codes for network namespace operations; Success comes first, so it is zero and the
 * default value.
 */
namespace Miletra.Networking.Exceptions;

public enum NetworkNamespaceErrorCode
{
    Success,
    OpenFileDescriptorError,
    CloseFileDescriptorError,
    SetNamespaceError,
    NamespaceNotFound,
}
