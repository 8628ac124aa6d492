namespace Miletra.Lsq.Utilities.Data.EFCore.Extensions;

public static partial class GeneratedExtensions
{
    /// <summary>The IPv4 address a text names: itself when it is one, else the first its host name resolves to; empty when neither.</summary>
    public static string GetIpAddress(this string value) =>
        string.IsNullOrWhiteSpace(value) ? string.Empty : PrineMex.Utilities.IpAddresses.IpTools.GetIpAddress(value.Trim());
}
