using System;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Threading;

/// <summary>
///   This factory creates ScanThreads for ComputerScanning. They are used when scanning Computers via their IP
///   addresses.
/// </summary>
public interface IThreadFactory
{
  /// <summary>
  ///   Return the ipScanThread with the Process Method as an argument to run the thread body.
  /// </summary>
  /// <param name="start"> Is the method that specifies the thread body.</param>
  /// <param name="arg">Is the argument passed to the start method.</param>
  /// <returns>Returns the created scan thread</returns>
  ScanThread CreateIpScanThread(
    Action<IPThreadInfo> start,
    IPThreadInfo arg);

  /// <summary>
  /// Same pattern as the IP factory: the start delegate is the thread body and info is the argument
  /// it receives.
  /// </summary>
  ScanThread CreateComputerScanThread(
    Action<ThreadInfo> start,
    ThreadInfo info);
}
