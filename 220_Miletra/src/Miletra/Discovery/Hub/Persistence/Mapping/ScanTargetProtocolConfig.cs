/*
 * Join row for the target-to-protocol many-to-many, holding both foreign-key ids.
 */
using System;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class ScanTargetProtocolConfig
{
    public Guid ProtocolConfigId { get; set; }
    public Guid ScanTargetId { get; set; }
}
