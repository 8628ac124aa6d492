/*
 * Enumerates bus kinds with explicit values, starting at Backplane = 0.
 */
namespace Miletra.Protocols.Abstractions.Models.Asset;

public enum BusType
{
    Backplane = 0,
    DeviceNet = 1,
    ControlNet = 2,
    BACnet = 3,
    CANbus = 4,
    RS485 = 5,
    EtherCAT = 6,
}
