/*
 * Shared constants: characters for splitting text into lines and fields, the limited-broadcast
 * IPv4 address, and two MAC addresses used to build ArpLookupHandler's broadcast ARP request.
 */
using System.Net;
using System.Net.NetworkInformation;

internal static class NetworkDefaults
{
    internal static readonly char[] NewLineChars = ['\n', '\r'];
    
    internal static readonly char[] SeparatorChars = [' ', '\t', '(', ')'];
    
    internal static readonly IPAddress DefaultIpAddress = IPAddress.Parse("255.255.255.255");
    
    internal static readonly PhysicalAddress SourceMacAddress = PhysicalAddress.Parse("FF-FF-FF-FF-FF-FF");
    internal static readonly PhysicalAddress SenderMacAddress = PhysicalAddress.Parse("06-00-00-00-00-00");
}
