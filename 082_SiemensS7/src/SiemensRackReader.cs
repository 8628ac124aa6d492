/*
 * Reads rack and module configuration from a device over the factory's current client. A
 * slot-specific header request comes first. Probe frames are then sent in a loop, and each reply's
 * payload is appended to a pooled buffer until the reply's continuation byte is zero. A closing
 * frame is sent in all cases once the loop is entered. The collected bytes are then parsed as
 * text: sections split by blank lines give a rack count, a tab-separated rack list, and then one
 * module list per rack in list order. Failures come back as Results, not exceptions.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.NetworkProtocols;
using Miletra.Protocols.SiemensS7;
using Miletra.Protocols.SiemensS7.Models;
using Miletra.SpanTools;
using Miletra.SpanTools.Enumeration;
using Microsoft.Extensions.Logging;
using System;
using System.Buffers;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed partial class SiemensRackReader : IRackConfigReader2
{
    private readonly IOtNetworkProtocolClientFactory _otNetworkProtocolClientFactory;
    private readonly ILogger<SiemensRackReader> _logger;

    public SiemensRackReader(IOtNetworkProtocolClientFactory otNetworkProtocolClientFactory,
        ILogger<SiemensRackReader> logger)
    {
        _otNetworkProtocolClientFactory = otNetworkProtocolClientFactory;
        _logger = logger;
    }

    /// <summary>
    /// CRLF CRLF, a blank line, separates the top-level sections of the response text.
    /// </summary>
    private static readonly byte[] _TERMINATION_STRING_SEQUENCE = [13, 10, 13, 10];
    /// <summary>
    /// Splits a section into lines.
    /// </summary>
    private static readonly byte[] _ONE_LINE_STRING_SEQUENCE = "\r\n"u8.ToArray();
    /// <summary>
    /// Fields within a line are tab-separated.
    /// </summary>
    private const byte _TAB_BYTE = 9;

    /// <summary>
    /// Collects the raw payload into one rented buffer and then parses only the bytes written. The
    /// buffer is returned to the pool in the finally block on every path.
    /// </summary>
    public async Task<Result<List<RackConfig>>> ReadRackConfigsAsync(int slot, bool useAlternatePayload,
        IPAddress address, CancellationToken cancellationToken)
    {
        _logger.LogDebug(GenericLogMessage, "Request executor started");

        // Rent may hand back an array longer than 5000 bytes. The 5000 limit itself is enforced by
        // the loop in RequestNetData.
        byte[] buffer = ArrayPool<byte>.Shared.Rent(5000);

        try
        {
            var sizeResult = await RequestNetData(buffer, slot, useAlternatePayload, cancellationToken);
            if (sizeResult.IsFailed)
                return sizeResult.ToResult<List<RackConfig>>();

            int size = sizeResult.Value;

            // Only the first size bytes are parsed, because the rest of a rented array may hold
            // stale data.
            var result = ParseResponseString(buffer.AsSpan(0, size), address);
            return result.IsFailed ? result.ToResult<List<RackConfig>>() : result;
        }
        finally
        {
            // Clearing the array before returning it keeps device data from reaching the next
            // renter of the pool.
            ArrayPool<byte>.Shared.Return(buffer, true);
        }
    }

    /// <summary>
    /// Returns the number of payload bytes written into buffer, starting at offset 0.
    /// </summary>
    private async Task<Result<int>> RequestNetData(byte[] buffer, int slot, bool useAlternatePayload, CancellationToken cancellationToken)
    {
        _logger.LogDebug(WithBracketsTemplate, slot);

        var tcpProtocolClient = _otNetworkProtocolClientFactory.GetCurrentClient();
        // This call sits before the try block, so an exception here skips the closing frame in the
        // finally block.
        await SendRequestAsync(tcpProtocolClient, slot, cancellationToken);

        try
        {
            var index = 0;
            bool shouldContinue = true;

            while (shouldContinue)
            {
                // Checked before each request. Once 5000 or more bytes have been gathered, the
                // read stops with TooLongNetDataIteration.
                if (index >= 5000)
                {
                    _logger.LogDebug(NetDataIterationFailedLogMessage);
                    return Result.Fail(Errors.TooLongNetDataIteration);
                }

                // The same probe frame is sent on every pass: frame A when useAlternatePayload is
                // set, otherwise frame B.
                var response = await tcpProtocolClient.Request(useAlternatePayload ?
                        ProbeFrames.GetCombinedFrameA() :
                        ProbeFrames.GetCombinedFrameB(), cancellationToken);

                if (response.IsFailed)
                    return response.ToResult<int>();

                // A 19-byte reply is treated as a rejection. Its last two bytes are appended to
                // the error message as hex.
                if (response.Value.Length == 19)
                {
                    var badResponse = response.Value.Data[^2..];
                    return Result.Fail(Errors.BadNetDataResponse + Convert.ToHexString(badResponse));
                }

                // Convert.ToBoolean on a byte is true for any non-zero value, so any non-zero byte
                // at offset 20 requests another pass.
                shouldContinue = Convert.ToBoolean(response.Value.Data[20]);

                // slicing it off - [25..] - the rest
                response.Value.Data.AsSpan(25).CopyTo(buffer.AsSpan(index));
                // The first 25 bytes of each reply are header and are dropped. For example, a
                // 125-byte reply adds 100 to index.
                index += response.Value.Data.Length - 25;
            }

            // The value is the total payload length across all passes.
            return Result.Ok(index);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Exceptions other than cancellation, including a copy that does not fit in the
            // buffer, are logged and returned as NetDataRequestError. Cancellation still
            // propagates.
            _logger.LogWarning(ex, LogFailErrorCaptured, FailedAction);
            return Result.Fail(new ExceptionalError(Errors.NetDataRequestError, ex));
        }
        finally
        {
            // The closing frame matches the probe choice (C with A, D with B). It is sent after
            // success, failure or cancellation, and its result is ignored.
            await tcpProtocolClient.Request(useAlternatePayload ?
                    ProbeFrames.GetCombinedFrameC() :
                    ProbeFrames.GetCombinedFrameD(), cancellationToken);
        }
    }

    private static async Task SendRequestAsync(IOtNetworkProtocolClient client,
        int slot, CancellationToken cancellationToken)
    {
        // The request is the header frame, a '0' byte, four bytes for the slot digits, and a final
        // 'A'.
        int requestLength = ProbeFrames.GetHeaderFrame().Length + 1 + 4 + 1;
        byte[] buffer = ArrayPool<byte>.Shared.Rent(requestLength);

        try
        {
            Span<byte> item0 = ProbeFrames.GetHeaderFrame().AsSpan();
            item0.CopyTo(buffer);
            // The '0' goes directly after the copied header.
            buffer[ProbeFrames.GetHeaderFrame().Length] = (byte)'0';

            // Slot digits are written as UTF-8 text right after the '0'. The success flag is
            // discarded.
            Utf8Formatter.TryFormat(value: slot,
                buffer.AsSpan(ProbeFrames.GetHeaderFrame().Length + 1),
                out _);

            buffer[requestLength - 1] = (byte)'A';
            // Only requestLength bytes are sent, because the rented array may be longer.
            await client.Request(buffer.AsMemory(0, requestLength), cancellationToken);

        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }

    #region Parsing Logic Stuff
    /// <summary>
    /// Section 0 gives the rack count and section 1 the rack list. Each later section n holds the
    /// modules of rack n-2. Any exception, for example a non-numeric field, is turned into
    /// NetDataParseError.
    /// </summary>
    private Result<List<RackConfig>> ParseResponseString(ReadOnlySpan<byte> responseData, IPAddress ipAddress)
    {
        try
        {
            var racks = new List<RackConfig>();

            byte iterationCount = 0;
            ushort rackLineCount = 0;

            SpanDelimiterMultipleEnumerator<byte> enumerator = responseData.EnumerateOn(_TERMINATION_STRING_SEQUENCE);
            foreach (var dataSegment in enumerator)
            {
                // A segment as long as the whole input means no blank-line delimiter was found, so
                // the data is rejected.
                if (dataSegment.Length == responseData.Length)
                {
                    _logger.LogDebug(UsedWholeBufferLogMessage);
                    return Result.Fail(UsedWholeBufferError);
                }

                if (iterationCount == 0)
                    rackLineCount = (ushort)(dataSegment[^2] - '0');
                else if (iterationCount == 1)
                {
                    // Replaces the empty list. rackLineCount only sets the initial capacity.
                    racks = ParseRackConfigAllLines(dataSegment, rackLineCount);
                }
                else // iterationCount > 1, can use math
                {
                    // For example, the third section (iterationCount 2) fills racks[0].
                    var rackIterationIndex = iterationCount - 2;
                    if (racks.Count > rackIterationIndex)
                    {
                        racks[rackIterationIndex].Modules = ParseModuleConfigAllLines(dataSegment,
                            racks[rackIterationIndex].MaxSize, ipAddress);
                    }
                    else
                        break;

                }

                iterationCount++;
            }

            // The list converts implicitly to a successful Result.
            return racks;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogWarning(ex, LogFailErrorCaptured, FailedAction);
            return Result.Fail(new ExceptionalError(Errors.NetDataParseError, ex));
        }
    }

    // return List<RackConfig>
    private static List<RackConfig> ParseRackConfigAllLines(ReadOnlySpan<byte> responseData, ushort rackLineCount)
    {
        // The capacity is only a hint. The list gets one rack per line actually present.
        var racks = new List<RackConfig>(rackLineCount);

        SpanDelimiterMultipleEnumerator<byte> dataSegmentEnumerator = responseData.EnumerateOn(_ONE_LINE_STRING_SEQUENCE);

        foreach (var dataSegment in dataSegmentEnumerator)
        {
            // This counter tracks the column position within the current line.
            byte itemTakerIteration = 0;
            RackConfig rack = new();

            SpanDelimiterEnumerator<byte> dataSegmentItemsEnumerator = dataSegment.EnumerateOn(_TAB_BYTE);

            foreach (ReadOnlySpan<byte> dataSegmentItemTrimmed in dataSegmentItemsEnumerator)
            {
                switch (itemTakerIteration)
                {
                    case 0:
                        // Column 0 is the rack index. A non-numeric value throws, and
                        // ParseResponseString catches it.
                        rack.RackIndex = ushort.Parse(dataSegmentItemTrimmed, NumberStyles.Integer);
                        break;
                    case 1:
                        rack.Name = Encoding.ASCII.GetString(dataSegmentItemTrimmed);
                        break;
                    case 2:
                        rack.MaxSize = ushort.Parse(dataSegmentItemTrimmed, NumberStyles.Integer);
                        break;
                    // Columns after the third are ignored.
                    default:
                        break;
                }

                itemTakerIteration++;
            }
            // A rack is added for every line, and fields missing from a short line keep their
            // defaults.
            racks.Add(rack);
        }

        return racks;
    }

    /// <summary>
    /// Each line becomes one module. The rack's MaxSize is used only as the list capacity.
    /// </summary>
    private static List<SiemensS7Module> ParseModuleConfigAllLines(ReadOnlySpan<byte> responseData,
        ushort modulesLineCount, IPAddress ipAddress)
    {
        var modules = new List<SiemensS7Module>(modulesLineCount);

        SpanDelimiterMultipleEnumerator<byte> dataSegmentEnumerator = responseData.EnumerateOn(_ONE_LINE_STRING_SEQUENCE);

        foreach (var dataSegment in dataSegmentEnumerator)
        {
            byte itemTakerIteration = 0;
            // The rack number from column 0 must be read before column 1, because the address is
            // built when the slot is parsed.
            ushort rackNumber = 0;
            var module = new ModuleDraft();

            SpanDelimiterEnumerator<byte> dataSegmentItemsEnumerator = dataSegment.EnumerateOn(_TAB_BYTE);

            foreach (ReadOnlySpan<byte> dataSegmentItemTrimmed in dataSegmentItemsEnumerator)
            {
                switch (itemTakerIteration)
                {
                    case 0: // rack number
                        rackNumber = ushort.Parse(dataSegmentItemTrimmed, NumberStyles.Integer);
                        break;
                    case 1: // slot number
                        var slot = ushort.Parse(dataSegmentItemTrimmed, NumberStyles.Integer);
                        module.SetSlotNumber(slot);
                        // For example, rack 1 and slot 4 give the IP text followed by ":1:4".
                        module.SetAddress($"{ipAddress}:{rackNumber}:{slot}");

                        break;
                    case 2: // module type
                        var type = Encoding.ASCII.GetString(dataSegmentItemTrimmed);
                        module.SetType(type);

                        break;
                    // Column 3 has no case and is skipped.
                    case 4: // is poor connector
                        module.SetPoorConnector(ushort.Parse(dataSegmentItemTrimmed, NumberStyles.Integer));
                        break;
                    case 5: // is error code
                        // Whitespace is stripped from the column 5 bytes before they are stored.
                        module.SetHasErrorCode(TextBytesExtensions.StripWhitespace(dataSegmentItemTrimmed));
                        break;
                    default:
                        break;
                }

                itemTakerIteration++;
            }
            // The draft is turned into a module, including any fields the line left unset.
            modules.Add(SiemensS7Module.CreateFromSource(module));
        }

        return modules;
    }
    #endregion
}
