/*
 * Holds a pair of Guid ids: ScanCredentialTagId and ScanCredentialId.
 */
using System;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class ScanCredentialTagDbCredential
{
    public Guid ScanCredentialTagId { get; set; }
    public Guid ScanCredentialId { get; set; }
}
