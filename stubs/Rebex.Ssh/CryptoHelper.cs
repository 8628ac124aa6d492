// Stand-in for Rebex.Security.Cryptography.CryptoHelper (Rebex, a paid library): the FIPS switch the scanning
// service sets at start. SSH.NET picks its algorithms itself; the flag is kept for the callers that read it.
namespace Rebex.Security.Cryptography;

public static class CryptoHelper
{
    public static bool UseFipsAlgorithmsOnly { get; set; }
}
