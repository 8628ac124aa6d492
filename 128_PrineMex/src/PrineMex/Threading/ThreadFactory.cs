/*
 * Starts scan threads for either an IP address or a computer asset. Each thread is named after its
 * target, and the running thread is returned wrapped in a ScanThread together with the target's IP
 * or scan reference.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using System.Threading;

namespace PrineMex.Threading;

using System;

public class ThreadFactory : IThreadFactory
{
	public ThreadFactory()
	{
	}

	public ScanThread CreateIpScanThread(System.Action<IPThreadInfo> start, IPThreadInfo arg)
	{
		// A background thread does not keep the process alive on its own.
		var thread = new Thread(() => start(arg))
		{
			IsBackground = true,
			Name = "SCAN_" + arg.NewScanIp.IPToPing
		};
		var scanThread = new ScanThread(thread, arg.NewScanIp.IPToPing);
		thread.Start();
		return scanThread;
	}

	public ScanThread CreateComputerScanThread(System.Action<ThreadInfo> start, ThreadInfo info)
	{
		// PowerShell scans get a "_PS" suffix on their thread name.
		var text = info.ScanningAsset.ScanMethod == ScanMethod.PowerShell ? "_PS" : string.Empty;
		var thread = new Thread(() => start(info))
		{
			IsBackground = true,
			Name = info.ScanningAsset.AssetUnique + text
		};
		var scanThread = new ScanThread(thread, info.ScanningAsset.ScanReference);
		thread.Start();
		return scanThread;
	}
}
