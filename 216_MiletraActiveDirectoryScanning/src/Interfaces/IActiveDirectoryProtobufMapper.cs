/*
 * Declares conversions from a scan result to protobuf ActiveDirectoryObject messages keyed by
 * string, with one method for user scans and one for other scans. The alias keeps the protobuf
 * type apart from the model type of the same name.
 */
using Miletra.ActiveDirectoryScanning.Models;
using ActiveDirectoryObject = Miletra.Discovery.Model.Proto.Sensor.Api.ActiveDirectoryObject;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryProtobufMapper
{
    Dictionary<string, ActiveDirectoryObject> MapActiveDirectoryUserScanResultToProtobuf(ActiveDirectoryScanResult scanResult);
    
    Dictionary<string, ActiveDirectoryObject> MapActiveDirectoryScanResultToProtobuf(ActiveDirectoryScanResult scanResult);
}
