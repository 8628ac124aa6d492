/*
 * Declares VLAN as a XenObject adding no members of its own.
 */
namespace Miletra.XenApi.Model;

public sealed class VLAN : XenObject
{
}
