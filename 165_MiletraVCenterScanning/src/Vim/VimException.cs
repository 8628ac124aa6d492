/*
 * Exception carrying a MethodFault object alongside the message passed to the base Exception.
 */
using System.Diagnostics.CodeAnalysis;
using Miletra.VCenterScanning.Vim.Model;

namespace Miletra.VCenterScanning.Vim;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VimException : Exception
{
    public MethodFault MethodFault { get; set; }

    public VimException(string message, MethodFault methodFault) : base(message)
    {
        // Stored exactly as given, including null, and still settable afterwards.
        MethodFault = methodFault;
    }
}
