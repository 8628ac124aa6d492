namespace Miletra.Echo.Client.IBL;

public interface IEchoClient
{
    /// <summary>The agent's loop: scans this computer and hands the scan to the scanning server, as long as the program runs.</summary>
    void RunLsAgentProcess();
}
