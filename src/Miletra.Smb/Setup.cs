using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Miletra.Smb.Netbios;
using Miletra.Smb.SMB1;
using Miletra.Smb.SMB2;

namespace Miletra.Smb
{
    public static class Setup
    {
        public static IServiceCollection AddSmb(this IServiceCollection services)
        {
            services.TryAddTransient<ISmbClientFactory, SmbClientFactory>();
            services.TryAddTransient<INameServiceClient, NameServiceClient>();
            return services;
        }
    }

    public interface ISmbClientFactory
    {
        Smb1Client CreateSmb1Client();
        Smb2Client CreateSmb2Client();
    }

    internal sealed class SmbClientFactory : ISmbClientFactory
    {
        public Smb1Client CreateSmb1Client() => new();
        public Smb2Client CreateSmb2Client() => new();
    }
}

namespace Miletra.Smb.Enums
{
    public enum SMBTransportType
    {
        NetBiosOverTCP,
        DirectTCPTransport,
    }

    /// <summary>Ntlm: plain NTLM in the SMB1 session setup (no extended security); NtlmSsp: NTLMSSP inside SPNEGO.</summary>
    public enum AuthenticationMethod
    {
        Ntlm,
        NtlmSsp,
    }
}

namespace Miletra.Smb.Authentication.NTLM
{
    /// <summary>The Version field of an NTLM CHALLENGE message: the server's Windows product version.</summary>
    public sealed record NtlmVersion(byte ProductMajorVersion, byte ProductMinorVersion, ushort ProductBuild, byte NtlmRevisionCurrent)
    {
        public override string ToString() => $"{ProductMajorVersion}.{ProductMinorVersion}.{ProductBuild} (NTLM revision {NtlmRevisionCurrent})";
    }
}
