/*
 * Contract for tracking scans by target and scan reference, queuing assets with a priority flag,
 * and exposing the list of IP addresses being processed.
 */
namespace PrineMex.Helper {
    public interface IScanProgressManager {
        System.Collections.Generic.List<string> IpProcessList { get; }
        void NewScan(string target, bool priority, PrineMex.Domain.ScanProgressType scanType, string ipAddress);
        void UpdateScan(string target, string scanReference, PrineMex.Domain.ScanProgressType scanType);
        /// <summary>
        /// The target defaults to null, so a scan can be deleted by its reference alone.
        /// </summary>
        void DeleteScan(string scanReference, string target = null);
        void AddComputerToQueue(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, bool priority);
    }
}
