/*
 * Looks up ARP table entries on macOS by running the system arp command rather than sending
 * packets itself. ScanNetwork rejects non-IPv4 targets and interface names, resolves an optional
 * network card from the cache, then calls SendArpRequestAsyncPlatform. That method builds the
 * argument string, runs the command under a timeout and feeds each output line to the response
 * handler, which adds parsed entries to one shared set. Errors other than cancellation are logged
 * and yield an empty set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miletra.CommandExecutor;
using Miletra.Logging.LogSections;
using Miletra.NetworkInterfaceCache;
using Miletra.NetworkInterfaces.Model;
using Miletra.Protocols.Arp;
using Miletra.Protocols.Arp.Model;
using Miletra.Timeout;
using Microsoft.Extensions.Logging;

[ExcludeFromCodeCoverage]
[SupportedOSPlatform("macos")]
internal sealed class ArpLookupClient(
    INetworkInterfaceCache nicCache,
    IArpResponseHandler responseHandler,
    ICommandExecutor commandExecutor,
    ILogger<Arp> logger) : IArpScanner
{
    /// <summary>
    /// A single parsing rule, built once for the type and passed to the response handler for every
    /// output line.
    /// </summary>
    internal static readonly RegexRule DefaultOptions = new RegexRule(ResourceStrings.GetString(-526300797), ArpReplyParser.GetInterfaceNameRegex(), true, true);

    #region public methods

    /// <summary>
    /// Looks up ARP table entries using the 'arp' command.
    /// </summary>
    /// <param name="targetIp">Target IP to look up; all entries are listed when null.</param>
    /// <param name="nicFilter">Only clients from the specified network card interface will be returned.</param>
    /// <param name="ifaceName">Interface name; not supported on this platform.</param>
    /// <param name="arpClientSettings">ARP client settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>HashSet of clients found.</returns>
    public async Task<HashSet<ArpLookupResponse>> ScanNetwork(IPAddress targetIp, ArpNetworkInterfaceFilter nicFilter,
        string? ifaceName, ArpClientSettings arpClientSettings, CancellationToken cancellationToken = default)
    {
        // A null target is allowed and means list every entry; a non-IPv4 target returns an empty
        // set instead of throwing.
        if (targetIp != null && targetIp.AddressFamily != AddressFamily.InterNetwork)
        {
            logger.LogDebug("This platform does not support active ARP requests for other address families than IPv4: {targetIp}.", targetIp);
            return [];
        }

        // Not supported on macOS
        if (ifaceName != null)
        {
            // This throw sits before the try block, so callers receive the exception rather than
            // an empty set.
            throw new PlatformNotSupportedException("Sending ARP requests on specific interfaces is not supported on macOS.");
        }

        // The filter may come back null, in which case no cache lookup happens and nic stays null.
        var nicFilterToUse = ArpNetworkInterfaceFilter.ToCacheFilter(nicFilter, targetIp, ifaceName);

        LocalNetworkInterface? nic = null;
        // With a null filter the lookup is skipped and the command runs without an interface
        // option.
        if (nicFilterToUse is not null && !nicCache.TryGetNic(nicFilterToUse, out nic))
        {
            logger.LogDebug("No NIC found for active ARP request: {nicFilter}.", nicFilter);
            return [];
        }

        // The catch below lets OperationCanceledException propagate so cancellation still reaches
        // the caller.
        try
        {
            return await SendArpRequestAsyncPlatform(targetIp, nic, arpClientSettings, cancellationToken);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            logger.LogDebug(e, "unable to execute 'arp -na' to find mac address of ip: {targetIp}: {exceptionMessage}", targetIp, e.GetBaseException().Message);
            return [];
        }
    }


    private async Task<HashSet<ArpLookupResponse>> SendArpRequestAsyncPlatform(IPAddress? targetIp, LocalNetworkInterface? nic, ArpClientSettings arpClientSettings, CancellationToken cancellationToken)
    {
        logger.LogDebug("executing 'arp' command to find ip address: {targetIp} active: {interfaceName}", targetIp, nic?.Name ?? "none");

        var arpCmdArgs = new StringBuilder();

        if (nic is not null)
        {
            arpCmdArgs.Append($"-i {nic.Name} ");
        }

        // Target IP
        if (targetIp == null)
        {
            // With no target, -a lists all entries and -n keeps addresses numeric.
            arpCmdArgs.Append("-na");
        }
        else
        {
            arpCmdArgs.Append(targetIp);
        }

#pragma warning disable RCS1159, CS0618
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'TimeoutHelper.ExecuteAsyncWithTimeout<T>' is unsupported on: 'tvos', 'ios', 'maccatalyst'
        // The timeout helper gets the settings timeout converted to int milliseconds together with
        // the caller's token.
        var commandOutput = await TimeoutHelper.ExecuteAsyncWithTimeout<string>(
            async cancellationToken => await commandExecutor.ExecuteCommandAsync("arp", arpCmdArgs.ToString(), cancellationToken),
            (int)arpClientSettings.CommandLineTimeoutInMilliseconds, cancellationToken);
#pragma warning restore CA1416
#pragma warning restore RCS1159, CS0618

        // Null or empty output yields an empty set without calling the handler.
        if (string.IsNullOrEmpty(commandOutput))
        {
            return [];
        }

        var lookupResponses = new HashSet<ArpLookupResponse>();
        // Empty entries are dropped, so the handler never receives blank lines.
        var lines = commandOutput.Split(NetworkDefaults.NewLineChars, StringSplitOptions.RemoveEmptyEntries);

        foreach (var line in lines)
        {
            // Every line is added to the same set, so repeated responses collapse according to the
            // response type's equality.
            responseHandler.HandleResponses(line, lookupResponses, DefaultOptions, nic);
        }


        return lookupResponses;
    }
    #endregion public methods
}
