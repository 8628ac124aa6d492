/*
 * Names the RootDSE attributes read from a server, with each Description giving the lowercase
 * attribute name.
 */
using System.ComponentModel;

namespace Miletra.ActiveDirectoryScanning.Enums;

public enum ActiveDirectoryRootDseAttribute
{
    [Description("configurationnamingcontext")]
    ConfigurationNamingContext,
    
    [Description("rootdomainnamingcontext")]
    RootDomainNamingContext,
    
    [Description("dnshostname")]
    DnsHostName
}
