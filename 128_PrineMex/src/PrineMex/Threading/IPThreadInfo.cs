/*
 * Carries the IP address one scan thread works on, plus that thread's numeric id and name.
 */
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Threading;


public class IPThreadInfo
{
	private IpAddressToScan newScanIp;

	private int threadId;

	private string threadName;

	public IpAddressToScan NewScanIp
	{
		get
		{
			return newScanIp;
		}
		set
		{
			newScanIp = value;
		}
	}

	public int ThreadId
	{
		get
		{
			return threadId;
		}
		set
		{
			threadId = value;
		}
	}

	public string ThreadName
	{
		get
		{
			return threadName;
		}
		set
		{
			threadName = value;
		}
	}

	public IPThreadInfo()
	{
	}

	/// <summary>
	/// Pads the id to three digits, so 7 becomes "007" and 42 becomes "042". Ids of 123 or more are
	/// returned unchanged.
	/// </summary>
	public string GetThreadId()
	{
		switch (ThreadId.ToString().Length)
		{
		case 1:
			return "00" + ThreadId;
		case 2:
			return "0" + ThreadId;
		default:
			return ThreadId.ToString();
		}
	}
}
