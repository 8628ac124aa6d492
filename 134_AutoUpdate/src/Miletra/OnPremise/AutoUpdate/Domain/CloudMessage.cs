/*
 * Holds one cloud message record, with its type and three optional timestamps, and renders it as a
 * single line of text.
 */
using System;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Domain;

public class CloudMessage
{
    public int CloudMessagesId { get; set; }
    public CloudMessageType CloudMessageType { get; set; }
    public DateTime? Added { get; set; }
    public DateTime? Started { get; set; }
    public DateTime? Ended { get; set; }
    
    public override string ToString()
    {
        // Each timestamp is written in round-trip "o" format, or as the literal text null when
        // unset.
        return $"CloudMessagesId: {CloudMessagesId}, " +
               $"CloudMessageType: {CloudMessageType}, " +
               $"Added: {Added?.ToString("o") ?? "null"}, " +
               $"Started: {Started?.ToString("o") ?? "null"}, " +
               $"Ended: {Ended?.ToString("o") ?? "null"}";
    }
}
