/*
 * Wraps Windows network and workstation APIs from Netapi32 and IpHlpApi in static helpers that
 * return managed values. Each helper that gets an unmanaged buffer copies the fields it needs into
 * managed objects and then frees the buffer in a finally block or right after the call. The public
 * imports are the only way callers see raw pointers. Workstation details come from a small query
 * object run under a timeout, and the current domain name is read from that result. The ARP table
 * is read in two steps: one call learns the needed size, and a second call fills a buffer of that
 * size. Most failures turn into false, null or an empty string, but GetArpTable throws
 * Win32Exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;
using System.Collections.Generic;

namespace PrineMex.Win32
{
	[CLSCompliant(false)] 
	public static class Winapi
	{
		public const uint ERROR_SUCCESS = 0;
		public const uint ERROR_MORE_DATA = 0xEA;
		// ReSharper disable once InconsistentNaming
		private static readonly Type _ARP_ENTRY = typeof(ArpEntry);
		/// <summary>
		/// Computed once and used as the stride between rows when GetArpTable walks the table. Its
		/// sequential fields add up to 4 + 4 + 8 + 4 + 4 = 24 bytes.
		/// </summary>
		private static readonly int _ARP_ENTRY_SIZE = Marshal.SizeOf(_ARP_ENTRY);
		#region Public pInvokes
		[DllImport("Netapi32.dll", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int NetServerEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, int level, out IntPtr bufptr, int prefmaxlen, ref int entriesread, ref int totalentries, SV_101_TYPES servertype, [MarshalAs(UnmanagedType.LPWStr)] string domain, IntPtr resumehandle);

		[DllImport("Netapi32.dll", EntryPoint = "DsGetDcName", CharSet = CharSet.Auto)]
		private static extern int DsGetDcName(string computerName, string domainName, IntPtr domainGuid, string siteName, int flags, out IntPtr domainControllerInfo);

		[DllImport("iphlpapi.dll", EntryPoint = "SendARP", ExactSpelling = true)]
		// ReSharper disable once InconsistentNaming
		private static extern int SendARP(uint destIp, uint srcIp, byte[] macAddr, ref uint physAddrLen);

		[DllImport("IpHlpApi.dll", EntryPoint = "GetIpNetTable")]
		[return: MarshalAs(UnmanagedType.U4)]
		// ReSharper disable once InconsistentNaming
		private static extern int GetIpNetTable(IntPtr ipNetTable, [MarshalAs(UnmanagedType.U4)] ref int size, bool order);

		[DllImport("IpHlpApi.dll", EntryPoint = "FreeMibTable", SetLastError = true, CharSet = CharSet.Auto)]
		// ReSharper disable once InconsistentNaming
		private static extern int FreeMibTable(IntPtr memory);

		[DllImport("netapi32.dll", EntryPoint = "NetWkstaGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
		// ReSharper disable once InconsistentNaming
		private static extern int NetWkstaGetInfo(string serverName, int level, ref IntPtr bufPtr);

		[DllImport("netapi32.dll", ExactSpelling = true)]
		public static extern int NetApiBufferFree(IntPtr buffer);
		#endregion

		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int NetGetJoinInformation([Optional][MarshalAs(UnmanagedType.LPWStr)] string server, out IntPtr domain, out NetJoinStatus status);

		/// <summary>
		/// Values count up from 0, so NetSetupDomainName is 3. IsInDomain compares against that
		/// value alone.
		/// </summary>
		public enum NetJoinStatus
		{
			NetSetupUnknownStatus = 0,
			NetSetupUnjoined,
			NetSetupWorkgroupName,
			NetSetupDomainName
		}

		public enum PLATFORM_ID
		{
			PLATFORM_ID_DOS = 300,
			PLATFORM_ID_OS2 = 400,
			PLATFORM_ID_NT = 500,
			PLATFORM_ID_OSF = 600,
			PLATFORM_ID_VMS = 700
		}

		public enum SV_101_TYPES : uint
		{
			SV_TYPE_WORKSTATION = 0x00000001,
			SV_TYPE_SERVER = 0x00000002,
			SV_TYPE_SQLSERVER = 0x00000004,
			SV_TYPE_DOMAIN_CTRL = 0x00000008,
			SV_TYPE_DOMAIN_BAKCTRL = 0x00000010,
			SV_TYPE_TIME_SOURCE = 0x00000020,
			SV_TYPE_AFP = 0x00000040,
			SV_TYPE_NOVELL = 0x00000080,
			SV_TYPE_DOMAIN_MEMBER = 0x00000100,
			SV_TYPE_PRINTQ_SERVER = 0x00000200,
			SV_TYPE_DIALIN_SERVER = 0x00000400,
			SV_TYPE_XENIX_SERVER = 0x00000800,
			/// <summary>
			/// Shares the value 0x800 with SV_TYPE_XENIX_SERVER, so the two names cannot be told
			/// apart once a value is received.
			/// </summary>
			SV_TYPE_SERVER_UNIX = 0x00000800,
			SV_TYPE_NT = 0x00001000,
			SV_TYPE_WFW = 0x00002000,
			SV_TYPE_SERVER_MFPN = 0x00004000,
			SV_TYPE_SERVER_NT = 0x00008000,
			SV_TYPE_POTENTIAL_BROWSER = 0x00010000,
			SV_TYPE_BACKUP_BROWSER = 0x00020000,
			SV_TYPE_MASTER_BROWSER = 0x00040000,
			SV_TYPE_DOMAIN_MASTER = 0x00080000,
			SV_TYPE_SERVER_OSF = 0x00100000,
			SV_TYPE_SERVER_VMS = 0x00200000,
			SV_TYPE_WINDOWS = 0x00400000,
			SV_TYPE_DFS = 0x00800000,
			SV_TYPE_CLUSTER_NT = 0x01000000,
			SV_TYPE_TERMINALSERVER = 0x02000000,
			SV_TYPE_CLUSTER_VS_NT = 0x04000000,
			SV_TYPE_DCE = 0x10000000,
			SV_TYPE_ALTERNATE_XPORT = 0x20000000,
			SV_TYPE_LOCAL_LIST_ONLY = 0x40000000,
			SV_TYPE_DOMAIN_ENUM = 0x80000000,
			SV_TYPE_ALL = 0xffffffff
		}

		/// <summary>
		/// Each member takes its number from the matching PLATFORM_ID, so a raw platform value from
		/// a server structure converts directly to this enum.
		/// </summary>
		public enum ServerPlatform
		{
			DOS = PLATFORM_ID.PLATFORM_ID_DOS,
			OS2 = PLATFORM_ID.PLATFORM_ID_OS2,
			NT = PLATFORM_ID.PLATFORM_ID_NT,
			OSF = PLATFORM_ID.PLATFORM_ID_OSF,
			VMS = PLATFORM_ID.PLATFORM_ID_VMS
		}

		/// <summary>
		/// Marked as flags because a server reports several roles at once. For example, 0x00000003
		/// reads as Workstation | Server, and All sets every bit.
		/// </summary>
		[Flags]
		public enum ServerTypes : uint
		{
			Workstation = 0x00000001,
			Server = 0x00000002,
			SqlServer = 0x00000004,
			DomainCtrl = 0x00000008,
			BackupDomainCtrl = 0x00000010,
			TimeSource = 0x00000020,
			AppleFilingProtocol = 0x00000040,
			Novell = 0x00000080,
			DomainMember = 0x00000100,
			PrintQueueServer = 0x00000200,
			DialinServer = 0x00000400,
			XenixServer = 0x00000800,
			UnixServer = XenixServer,
			NT = 0x00001000,
			WindowsForWorkgroups = 0x00002000,
			MicrosoftFileAndPrintServer = 0x00004000,
			NTServer = 0x00008000,
			BrowserService = 0x00010000,
			BackupBrowserService = 0x00020000,
			MasterBrowserService = 0x00040000,
			DomainMaster = 0x00080000,
			OSF1Server = 0x00100000,
			VMSServer = 0x00200000,
			Windows = 0x00400000,
			DFS = 0x00800000,
			NTCluster = 0x01000000,
			TerminalServer = 0x02000000,
			VirtualNTCluster = 0x04000000,
			DCE = 0x10000000,
			AlternateTransport = 0x20000000,
			LocalListOnly = 0x40000000,
			PrimaryDomain = 0x80000000,
			All = 0xFFFFFFFF
		}

		public struct SERVER_INFO_100 {
			public ServerPlatform PlatformId;
			[MarshalAs(UnmanagedType.LPWStr)] public string Name;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SERVER_INFO_101 {
			[MarshalAs(UnmanagedType.U4)]public int Platform_ID; // The PlatformId property specifying the operating system running on the server: PLATFORM_ID_DOS, PLATFORM_ID_OS2, PLATFORM_ID_NT, PLATFORM_ID_OSF, or PLATFORM_ID_VMS
			[MarshalAs(UnmanagedType.LPWStr)]public string Name; //The Name property specifying a server's host name on the network. The character set used to name the server is defined by the Platform property
			[MarshalAs(UnmanagedType.U4)] public int Version_Major; // The VersionMajor and VersionMinor properties combine to form a two-part operating system version number. The low byte of VersionMinor specifies the minor version number of the operating system (i.e., the digits to the right of the period)
			[MarshalAs(UnmanagedType.U4)] public int Version_Minor; // The VersionMajor and VersionMinor properties combine to form a two-part operating system version number
			[MarshalAs(UnmanagedType.U4)] public int Type; //The Type property specifying the service the server runs.
			[MarshalAs(UnmanagedType.LPWStr)] public string Comment; //The Comment property specifying a descriptive comment about the server
		}

		public struct SERVER_INFO_102
		{
			public ServerPlatform PlatformId;
			[MarshalAs(UnmanagedType.LPWStr)] public string Name;
			public int VersionMajor;
			public int VersionMinor;
			public ServerTypes Type;
			[MarshalAs(UnmanagedType.LPWStr)] public string Comment;
			public int MaxUsers;
			public int AutoDisconnectMinutes;
			[MarshalAs(UnmanagedType.Bool)] public bool Hidden;
			public int NetworkAnnounceRate;
			public int NetworkAnnounceRateDelta;
			public int UsersPerLicense;
			[MarshalAs(UnmanagedType.LPWStr)] public string UserDirectoryPath;
		}

		public static bool IsDomainController(string domainName)
		{
			IntPtr ptr = IntPtr.Zero;
			try
			{
				// The computer name, GUID and site are left null or zero, and the flags are 0, so
				// this only asks whether any controller for domainName can be located. A status of
				// 0 counts as yes, and every other status counts as no.
				int error = DsGetDcName(null, domainName, IntPtr.Zero, null, 0, out ptr);
				return error == 0;
			}
			catch (Exception ex)
			{
				PrineMex.Logging.Logger.Error("Error while checking if " + domainName + " is a DC", ex);
				
				return false;
			}
			finally
			{
				// The result buffer is only allocated when the call succeeds, so the zero check
				// avoids freeing a pointer that was never set.
				if (ptr != IntPtr.Zero)
					NetApiBufferFree(ptr);
			}
		}

		public static int SendArpPacket(uint destIp, uint srcIp, byte[] pMacAddr, ref uint phyAddrLen)
		{
			// Rejects an empty buffer before the native call, because the MAC bytes would have
			// nowhere to go. phyAddrLen is passed by reference, so the caller sees whatever length
			// the call writes back.
			if (pMacAddr.Length == 0)
			{
				throw new ArgumentException("pMacAddr the byte array provided was empty!");
			}
			
			return SendARP(destIp, srcIp, pMacAddr, ref phyAddrLen);
		}

		public static WorkstationInfo GetWorkstationInfo(string serverName)
		{
			var query = new WorkstationQuery();
			query.ServerName = serverName;
			try
			{
				// The query object holds the server name, so the lookup can be passed as a
				// parameterless delegate with a 30000 ms limit. Any exception, including one from
				// the timeout helper, is turned into null.
				return PrineMex.Utilities.Utils.DoWithTimeout(new Func<WorkstationInfo>(query.RunQuery), 30000);
			}
			catch
			{
				return null;
			}
			
		}

		public static bool IsInDomain()
		{
			IntPtr domain;
			NetJoinStatus netJoinStatus;
			int netGetJoinInformation = NetGetJoinInformation(null, out domain, out netJoinStatus);
			// The domain buffer is freed whatever the return code, as long as a pointer came back.
			// This happens before the result is judged, so it is never leaked.
			if (domain != IntPtr.Zero) NetApiBufferFree(domain);
			// Both conditions must hold. A successful call that reports a workgroup or an unjoined
			// machine returns false.
			return netGetJoinInformation == 0 && netJoinStatus == NetJoinStatus.NetSetupDomainName;
		}

		public static string GetCurrentNetBiosDomainAPI()
		{
			try
			{
				// A null server name makes NetWkstaGetInfo describe the local machine, so Domain
				// here is the local LAN group name.
				var info = GetWorkstationInfo(null);

				if (info != null)
					return info.Domain;
			}
			catch
			{
			}
			// Reached when the lookup returned null or threw, so callers get an empty string
			// rather than null on failure.
			return string.Empty;
		}

		#region Private functions

		private static WorkstationInfo QueryWorkstationInfo(string serverName)
		{
			IntPtr ptr = IntPtr.Zero;
			try
			{
				// Level 100 selects the WKSTA_INFO_100 layout that is marshalled below. A nonzero
				// status skips the copy and leads to the null return.
				if (NetWkstaGetInfo(serverName, 100, ref ptr) == 0)
				{
					WKSTA_INFO_100 wkstaInfo100 = (WKSTA_INFO_100)Marshal.PtrToStructure(ptr, typeof(WKSTA_INFO_100));
					// The strings are copied into managed memory by PtrToStructure, so the result
					// stays valid after the finally block frees the native buffer.
					return new WorkstationInfo {ID = wkstaInfo100.id, Name = wkstaInfo100.computername, Domain = wkstaInfo100.langroup, VersionMaj = wkstaInfo100.ver_major, VersionMin = wkstaInfo100.ver_minor};
				}
			}
			finally
			{
				if (ptr != IntPtr.Zero) NetApiBufferFree(ptr);
			}
			return null;
		}

		#endregion

		#region public
		public class WorkstationInfo
		{
			private uint _id;
			private string _name;
			private string _domain;
			private uint _verMaj;
			private uint _verMin;

			public uint ID { get { return _id; } set { _id = value; } }
			public string Name { get { return _name; } set { _name = value; } }
			public string Domain { get { return _domain; } set { _domain = value; } }
			public uint VersionMaj { get { return _verMaj; } set { _verMaj = value; } }
			public uint VersionMin { get { return _verMin; } set { _verMin = value; } }
		}

		public static IDictionary<string, string> GetArpTable()
		{
			ArpEntry arpEntry;
			int error;
			IntPtr ptrAdapterInfo;
			int count;
			int i;
			var dictionary = new Dictionary<string, string>();
			string mac;
			string ip;
			int size = 0;
			// The first call passes no buffer. It is expected to fail with code 122 and write the
			// required byte count into size, so any other result is thrown as an error.
			error = GetIpNetTable(IntPtr.Zero, ref size, false);
			if (error != 122)
				throw new Win32Exception(error);
			ptrAdapterInfo = IntPtr.Zero;
			try
			{
				ptrAdapterInfo = Marshal.AllocCoTaskMem(size);
				error = GetIpNetTable(ptrAdapterInfo, ref size, false);
				if (error != 0)
					throw new Win32Exception(error);
				// The buffer begins with a 4-byte row count, followed by the rows packed back to
				// back.
				count = Marshal.ReadInt32(ptrAdapterInfo);
				IntPtr currentIndex = new IntPtr(ptrAdapterInfo.ToInt64() + Marshal.SizeOf(typeof(int)));
				for (i = 0; i < count; i++)
				{
					// Row i starts at base + 4 + i * 24. For example, the third row (i = 2) is
					// read at byte offset 52.
					arpEntry = (ArpEntry)Marshal.PtrToStructure(new IntPtr(currentIndex.ToInt64() + i * _ARP_ENTRY_SIZE),_ARP_ENTRY);
					// Only the first six of the eight address bytes are formatted, as lowercase
					// hex pairs joined by colons.
					mac = string.Format("{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}:{5:x2}",
						arpEntry.MacByte0, arpEntry.MacByte1,
						arpEntry.MacByte2, arpEntry.MacByte3,
						arpEntry.MacByte4, arpEntry.MacByte5);
					
					// Rows whose address is all zeros or the broadcast address are skipped, so
					// they never appear in the result.
					if (mac != "00:00:00:00:00:00" && mac != "ff:ff:ff:ff:ff:ff")
					{
						var address = new System.Net.IPAddress(BitConverter.GetBytes(arpEntry.IpAddress));
						ip = address.ToString();
						// When two rows share an IP, the first row's MAC is kept and later ones
						// are ignored.
						if (!dictionary.ContainsKey(ip))
							dictionary.Add(ip, mac);
					}
				}
			}
			finally
			{
				FreeMibTable(ptrAdapterInfo);
			}
			return dictionary;
		}
		#endregion
		/// <summary>
		/// Carries the server name into RunQuery, so GetWorkstationInfo can hand the timeout helper
		/// a Func with no arguments.
		/// </summary>
		private sealed class WorkstationQuery
		{
			public string ServerName;

			internal WorkstationInfo RunQuery()
			{
				return QueryWorkstationInfo(ServerName);
			}
		}
 
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct DomainInfoRecord
		{
			public string Server2;
			public string Domain2;
			public uint Flags;
			public Guid DomainGuid;
			public string DnsDomain;
			public string DnsForest;
			public uint Status;
			public string Comment2;
			public string SiteName;
		}

		/// <summary>
		/// With no StructLayout attribute, a struct is laid out sequentially, so these fields are
		/// read in the order NetWkstaGetInfo writes them for level 100.
		/// </summary>
		public struct WKSTA_INFO_100
		{
			[MarshalAs(UnmanagedType.U4)]public uint id;
			[MarshalAs(UnmanagedType.LPWStr)]public string computername;
			[MarshalAs(UnmanagedType.LPWStr)]public string langroup;
			[MarshalAs(UnmanagedType.U4)]public uint ver_major;
			[MarshalAs(UnmanagedType.U4)]public uint ver_minor;
		}

		/// <summary>
		/// Mirrors one ARP row: the interface index, the length of the physical address, an 8-byte
		/// address buffer, the IP address and the entry type. The field order sets both the stride
		/// and the offsets GetArpTable relies on.
		/// </summary>
		private struct ArpEntry
		{
			[MarshalAs(UnmanagedType.U4)] public int Index;
			[MarshalAs(UnmanagedType.U4)] public int PhysAddrLength;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte0;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte1;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte2;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte3;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte4;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte5;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte6;
			[MarshalAs(UnmanagedType.U1)] public byte MacByte7;
			[MarshalAs(UnmanagedType.U4)] public int IpAddress;
			[MarshalAs(UnmanagedType.U4)] public int Type2;
		}
	}
}
