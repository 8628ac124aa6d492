// Missing own types of 101: the Windows NL_NEIGHBOR_STATE values (State of a MIB_IPNET_ROW2) read by
// NdpNeighborClient and WindowsNdpCommandClient.
internal enum NeighborState
{
    Unreachable,
    Incomplete,
    Probe,
    Delay,
    Stale,
    Reachable,
    Permanent,
}

internal enum NlNeighborState
{
    NlnsUnreachable,
    NlnsIncomplete,
    NlnsProbe,
    NlnsDelay,
    NlnsStale,
    NlnsReachable,
    NlnsPermanent,
}
