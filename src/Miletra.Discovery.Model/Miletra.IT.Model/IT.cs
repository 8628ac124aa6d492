// Missing product code (Miletra.IT.Model, .Scan), written from 219's messages and 220's ScanConfigurationRepository.
namespace Miletra.IT.Model
{
    public class ScanConfiguration
    {
        public Guid Id { get; set; }
        public DateTimeOffset LastUpdated { get; set; }
    }
}

namespace Miletra.IT.Model.Scan
{
    public class EncryptedPacket;
}
