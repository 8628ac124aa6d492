using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>How a Microsoft cloud service credential signs in.</summary>
    public enum AuthenticationType
    {
        [Description("Client secret")] ClientSecret = 0,
        [Description("Certificate")] Certificate = 1,
    }
}
