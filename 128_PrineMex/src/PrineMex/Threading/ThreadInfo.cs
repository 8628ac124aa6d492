/*
 * Carries the asset one computer scan thread works on, plus that thread's id and name.
 * ThreadFactory passes it to the thread's start delegate.
 */
using PrineMex.Domain.Scanning;

namespace PrineMex.Threading;

public class ThreadInfo
{
    private int threadId;
    private string threadName;
    private ScanningAsset scanningAsset;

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

    public ScanningAsset ScanningAsset
    {
        get
        {
            return scanningAsset;
        }
        set
        {
            scanningAsset = value;
        }
    }

    public ThreadInfo()
	{
	}

	/// <summary>
	/// Zero-pads the id to three digits, so 5 becomes "005" and 64 becomes "064". Longer ids are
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
