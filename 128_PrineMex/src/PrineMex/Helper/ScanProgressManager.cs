/*
 * Forwards calls that create, update and delete scan rows to IScanProgress, and decides which
 * assets join the computer wait queue. AddComputerToQueue holds the wait queue's lock through the
 * whole check and enqueue, so two callers cannot both add the same asset.
 */
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.Queue;
using System;
using System.Collections.Generic;

namespace PrineMex.Helper
{
    public class ScanProgressManager : IScanProgressManager
    {
        private readonly IScanProgress _scanProgress;
        private readonly IComputerWaitQueue _computerWaitQueue;

        public ScanProgressManager(IScanProgress scanProgress, IComputerWaitQueue computerWaitQueue, IProcessTableManager processTableManager)
        {
            _scanProgress = scanProgress ?? throw new ArgumentNullException("scanProgress");
            _computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
        }

        public List<string> IpProcessList => _scanProgress.IpProcessList;

        /// <summary>
        /// The ScanID returned by IScanProgress.NewScan is discarded here.
        /// </summary>
        public void NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
        {
            _scanProgress.NewScan(target, priority, scanType, ipAddress);
        }

        public void UpdateScan(string target, string scanReference, ScanProgressType scanType)
        {
            _scanProgress.UpdateScan(target, scanReference, scanType);
        }

        public void DeleteScan(string scanReference, string target = null)
        {
            _scanProgress.DeleteScan(scanReference, target);
        }

        /// <summary>
        /// Ping assets are checked only against other Ping entries and are queued without a scan
        /// row. Other assets are checked against non-Ping entries and get a row first. AssetUnique
        /// is compared case-insensitively, and priority maps to queue level 0, otherwise 1.
        /// </summary>
        public void AddComputerToQueue(ScanningAsset myScanningAsset, bool priority)
        {
            lock (_computerWaitQueue.LockObject)
            {
                if (myScanningAsset.ScanMethod == ScanMethod.Ping)
                {
                    if (!_computerWaitQueue.AlreadyInQueue((scanningAsset) => scanningAsset.ScanMethod == ScanMethod.Ping && myScanningAsset.AssetUnique.Equals(scanningAsset.AssetUnique, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        _computerWaitQueue.Enqueue(myScanningAsset, priority ? 0 : 1);
                    }
                    return;
                }

                if (_computerWaitQueue.AlreadyInQueue((scanningAsset) => scanningAsset.ScanMethod != ScanMethod.Ping && myScanningAsset.AssetUnique.Equals(scanningAsset.AssetUnique, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return;
                }

                string scanRef = _scanProgress.NewScan(myScanningAsset.AssetUnique, priority, ScanProgressType.Computer, myScanningAsset.IpAddress);
                myScanningAsset.ScanReference = scanRef;
                // The asset is queued only when a scan reference came back. With ScanProgress, the
                // reference is empty when the queue is disabled, the insert yields no ID, or the
                // insert fails.
                if (!string.IsNullOrEmpty(myScanningAsset.ScanReference))
                {
                    _computerWaitQueue.Enqueue(myScanningAsset, priority ? 0 : 1);
                }
            }
        }
    }
}
