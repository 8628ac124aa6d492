/*
 * Parses a packet payload span into a ParseResult, optionally continuing from a previous result
 * that defaults to null.
 */
using Miletra.Protocols.SiemensS7.Models;

namespace Miletra.Protocols.SiemensS7.Passive;

public interface ISiemensS7Parser
{
    ParseResult Parse(ReadOnlySpan<byte> packetPayloadBytes, ParseResult previousParseResult = null!);
}
