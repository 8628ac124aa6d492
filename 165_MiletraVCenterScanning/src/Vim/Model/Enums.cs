/*
 * Enumerations of states for hosts, managed entities, virtual machines and VM tools. Their members
 * are lower camel case, so ToString yields that exact text. The implicit values start at 0, so
 * reordering changes any stored numbers.
 */
namespace Miletra.VCenterScanning.Vim.Model;

public enum HostSystemConnectionState
{
    connected,
    notResponding,
    disconnected
}

public enum HostSystemPowerState
{
    poweredOn,
    poweredOff,
    standBy,
    unknown
}

public enum ManagedEntityStatus
{
    gray,
    green,
    yellow,
    red
}

public enum VirtualMachinePowerState
{
    poweredOff,
    poweredOn,
    suspended
}

public enum VirtualMachineToolsStatus
{
    toolsNotInstalled,
    toolsNotRunning,
    toolsOld,
    toolsOk
}
