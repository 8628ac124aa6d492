// Missing product code (Miletra.Discovery.Communication.*): what an update is about (the installed component, the
// package and its expected checksums, the sub-parts it carries) and how its progress is reported, written from their
// callers in 219 (ReportUpdateCommand), 222 (ExecuteSelfUpdate) and 223 (the update service).
using Miletra.Discovery.Common.Components;
using NuGet.Versioning;

namespace Miletra.Discovery.Communication.CommunicationMessages
{
    /// <summary>An installed program: its display name, service name, executable path, version and installation id.</summary>
    public class InstalledComponent
    {
        public InstalledComponent() { }

        public InstalledComponent(string componentName, string componentService)
        {
            ComponentName = componentName;
            ComponentService = componentService;
        }

        public string ComponentName { get; set; }
        public string ComponentService { get; set; }
        public ComponentType ComponentType { get; set; }
        public SemanticVersion ComponentVersion { get; set; }
        public Guid ComponentId { get; set; }
        public string Path { get; set; }
    }

    /// <summary>Expected SHA-256 (hex) and size in bytes of a file.</summary>
    public class FileVerification
    {
        public string Hash { get; set; }
        public long FileSize { get; set; }
    }

    /// <summary>The installer's expected SHA-256 (hex) and size in bytes.</summary>
    public class InstallerHash
    {
        public string Value { get; set; }
        public long FileSize { get; set; }
    }

    /// <summary>One update: the downloaded package (Source) for a component, the package's and its installer's checks, and its sub-parts.</summary>
    public class UpdateInfo
    {
        public InstalledComponent Component { get; set; }
        public string Source { get; set; }
        public FileVerification Verification { get; set; }
        public InstallerHash InstallerHash { get; set; }
        public List<UpdateInfo> SubComponents { get; set; }
    }

    public record UpdateProgress(Guid ComponentId, Communication.Update.UpdateStatus Status);
}

namespace Miletra.Discovery.Communication.Update
{
    using Miletra.Discovery.Communication.CommunicationMessages;

    public enum UpdateStatus
    {
        PreExecScript,
        Done,
        Failed
    }

    /// <summary>Reports an update's progress to whoever follows it (the configuration service).</summary>
    public interface IUpdateStatusService
    {
        Task ReportUpdate(UpdateProgress updateProgress);
    }
}
