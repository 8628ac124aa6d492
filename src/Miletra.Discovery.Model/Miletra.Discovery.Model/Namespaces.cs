// Missing product code: small DTOs of Miletra.Discovery.Model sub-namespaces that 219's messages name (no members used),
// and the mediator events HubContext publishes.
namespace Miletra.Discovery.Model.Authentication
{
    public class LoginRequest;
    public class LoginResponse;
    public class CreateLoginRequest;
    public class ChangePasswordRequest;
}

namespace Miletra.Discovery.Model.DiscoveryResults
{
    /// <summary>A device a discovery source (an API scan) reported.</summary>
    public class DiscoveryResult
    {
        public Guid Id { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public DateTimeOffset ScannedAt { get; set; }
    }

    /// <summary>A user or group an Active Directory discovery reported.</summary>
    public class DisoveryResultUserAndGroup
    {
        public Guid Id { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public bool IsGroup { get; set; }
    }
}

namespace Miletra.Discovery.Model.Linking
{
    public class LinkingInfo;
}

namespace Miletra.Discovery.Model.Notifications
{
    public class NotificationMessage;
}

namespace Miletra.Discovery.Model.Recognition
{
    public class RecognitionInput;
    public class RecognitionOutput;
}

namespace Miletra.Discovery.Model.Syncing
{
    public interface IPrerequisiteCheck;

    public enum InstallationMessageType
    {
        InstallationInfo
    }
}

namespace Miletra.Discovery.Model.Certificate
{
    public class MiletraSiteCommunicationCertificate : Miletra.Discovery.Model.Common.IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public DateTimeOffset NotBefore { get; set; }
        public DateTimeOffset NotAfter { get; set; }
        public byte[] CertificateData { get; set; }
    }
}

namespace Miletra.Discovery.Model.IT
{
    public class ActiveDirectoryUser : Miletra.Discovery.Model.Common.IEntity
    {
        public Guid Id { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
    }

    public class ActiveDirectoryGroup : Miletra.Discovery.Model.Common.IEntity
    {
        public Guid Id { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
    }

    /// <summary>A device an API scan (a source such as a management API) reported.</summary>
    public class ApiScanResult : Miletra.Discovery.Model.Common.IEntity
    {
        public Guid Id { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public DateTimeOffset ScannedAt { get; set; }
    }
}

namespace Miletra.Discovery.Model.IT.Device
{
    public class Device : Miletra.Discovery.Model.Common.IEntity
    {
        public Guid Id { get; set; }
        public DeviceFingerprint DeviceFingerprint { get; set; }
        public DeviceScanMetadata DeviceScanMetadata { get; set; }
        public List<DeviceScanSection> DeviceScanSections { get; set; } = [];
    }

    public class DeviceFingerprint
    {
        public Guid Id { get; set; }
        public Device Device { get; set; }
    }

    public class DeviceScanMetadata
    {
        public Guid Id { get; set; }
        public Device Device { get; set; }
        /// <summary>The sensor that scanned the device, and the address it reached it at.</summary>
        public Guid? SensorId { get; set; }
        public string IpAddress { get; set; }
    }

    public class DeviceScanSection
    {
        [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int Id { get; set; }
        public string ScanSectionKey { get; set; }
        /// <summary>The section's scan data (JSON).</summary>
        public string Data { get; set; }
        public string ScanSectionKeyInfo => ScanSectionKey;
        public string ScanSectionName => ScanSectionKey;
    }
}

namespace Miletra.Discovery.ScanQueue.Models.ProgressModels
{
    public class ProgressReport<T>;
}

namespace Miletra.Discovery.Common.Mediator.Events
{
    using Miletra.Discovery.Model.OT;

    public record ProtocolConfigAddedOrUpdatedEvent(ProtocolConfig ProtocolConfig);

    public record ProtocolConfigUpdatedEvent(string Name);
}

// Namespaces other versions' usings name (220's HubContext and a migration designer); nothing of theirs is used.
namespace Miletra.Discovery.Model.Sql { internal static class NamespaceAnchor; }
namespace Miletra.Discovery.Model.Enums { internal static class NamespaceAnchor; }
