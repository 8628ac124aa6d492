/*
 * Declares network queries grouped by result shape. Several ip, ifconfig and netstat variants
 * return LinuxNetworkDetection lists, one call looks up a single interface by name, the MAC
 * lookups return plain strings, and two calls handle the default gateway. The gateway calls return
 * only a bool and take the caller's list of detections, so that list must be built first with one
 * of the listing calls and then passed in.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface INetworkDetectionCommands
    {
        List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIpA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIfconfigA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithUsrSbinIfconfigA(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithIfconfigA(IDataSource dataSource);
        LinuxNetworkDetection GetNetworkInterfaceWithIfconfigAndInterfaceName(IDataSource dataSource, string interfaceName);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatIe(IDataSource dataSource);
        List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatNi(IDataSource dataSource);

        /// <summary>
        /// Unlike the other MAC calls, this one returns a LinuxNetworkDetection list rather than a
        /// single string.
        /// </summary>
        List<LinuxNetworkDetection> GetMacInfoWithLanscanAI(IDataSource dataSource);
        string GetMacInfoWithUsrSbinArp(IDataSource dataSource, string ip);
        string GetMacAddressWithSbinIfconfigAGrepOE(IDataSource dataSource);
        string GetMacAddressWithSbinIfconfigAGrepE(IDataSource dataSource);
        string GetMacAddressWithNetstatIaGrepE(IDataSource dataSource);
        string GetMacAddressWithUsrSbinArpAndIp(IDataSource dataSource, string deviceIpAddress);

        bool GetAndMapDefaultGatewayWithIpRoute(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections);
        bool GetAndMapDefaultGatewayWithNetstatRn(IDataSource dataSource, List<LinuxNetworkDetection> networkDetections);
        string GetMacInfoWithNetstatINAI(IDataSource dataSource, string interfaceName);
    }
}
