#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

/// <summary>Interface to NetServer* Win32 APIs</summary>
[ExcludeFromCodeCoverage]
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
internal sealed partial class NetInfoQuery
{
	// Magic number 100 tells the NT system to return minimal information.
	// https://docs.microsoft.com/en-us/windows/win32/api/lmwksta/nf-lmwksta-netwkstagetinfo
	private const int LEVEL_MINIMAL = 100;

	/// <summary>
	/// Width of the 4-byte DWORD fields, which are stepped over without padding.
	/// </summary>
	private static readonly int IntSize = Marshal.SizeOf<int>();

	/// <summary>Provides interface to underlying netapi32.dll:NetServerGetInfo</summary>
	[LibraryImport("Netapi32.dll", SetLastError = true, StringMarshalling = StringMarshalling.Utf16)]
	private static partial int NetServerGetInfo(string? serverName, int level, out IntPtr info);

	/// <summary>Provides interface to underlying netapi32.dll:NetWkstaGetInfo</summary>
	[LibraryImport("netapi32.dll", SetLastError = true, StringMarshalling = StringMarshalling.Utf16)]
	private static partial int NetWkstaGetInfo(string? server_name, int level, out IntPtr bufptr);

	/// <summary>Frees memory allocated by provided API.</summary>
	[LibraryImport("netapi32.dll")]
	private static partial int NetApiBufferFree(IntPtr ptr);

	public static ServerInfo? GetServerInfo(string serverName, int level)
	{
		if (level == 0)
		{
			// A level of 0 means "use the default": a decoded literal, with matches of a second
			// decoded pattern removed, must parse as an int. A bad remainder makes int.Parse
			// throw, and the regex throws if it runs past 3 seconds. Both happen outside the try.
			level = int.Parse(Regex.Replace(LiteralDecoder.Decode(1097625649), LiteralDecoder.Decode(1097625637), string.Empty, RegexOptions.None, TimeSpan.FromSeconds(3)));
		}

		IntPtr infoBlob = IntPtr.Zero;
		try
		{
			int result = NetServerGetInfo(serverName, level, out infoBlob);
			if (result != 0)
			{
				// A failed server query throws, while the workstation query returns null instead.
				throw new System.ComponentModel.Win32Exception(result);
			}
			return ExtractAllServer(infoBlob);
		}
		finally
		{
			// The API allocates this buffer, so it is freed here on every path, including after a
			// throw.
			if (infoBlob != IntPtr.Zero) { NetApiBufferFree(infoBlob); }
		}
	}

	/// <summary>
	/// Returns null if any read from the buffer faults.
	/// </summary>
	private static ServerInfo? ExtractAllServer(IntPtr buff)
	{
		try
		{
			ServerInfo info;
			IntPtr ts = buff;
			info.PlatformId = (PlatformKind)Marshal.ReadInt32(ts);
			// platform_id is 4 bytes but the next field is a pointer, so step by IntPtr.Size to
			// skip alignment padding. On 64-bit the fields sit at offsets 0, 8, 16, 20, 24 and 32.
			ts = IntPtr.Add(ts, IntPtr.Size);
			IntPtr yy = Marshal.ReadIntPtr(ts);
			info.Name = yy == IntPtr.Zero ? null : Marshal.PtrToStringUni(yy);
			ts = IntPtr.Add(ts, IntPtr.Size);
			info.VersionMajor = Marshal.ReadInt32(ts);
			ts = IntPtr.Add(ts, IntSize);
			info.VersionMinor = Marshal.ReadInt32(ts);
			ts = IntPtr.Add(ts, IntSize);
			info.ServerType = (ServerKind)(uint)Marshal.ReadInt32(ts);
			// The type field is 4 bytes, but the comment pointer after it is pointer-aligned, so
			// step by IntPtr.Size (offset 24 to 32 on 64-bit).
			ts = IntPtr.Add(ts, IntPtr.Size);
			IntPtr tsi = Marshal.ReadIntPtr(ts);
			info.Comment = tsi == IntPtr.Zero ? null : Marshal.PtrToStringUni(tsi);
			return info;
		}
		catch
		{
			return null;
		}
	}

	public static WorkstationInfo? GetWorkstationInfo(string serverName)
	{
		IntPtr buff = IntPtr.Zero;
		try
		{
			// The decoded prefix is prepended to serverName before the call, and any nonzero
			// status yields null.
			if (NetWkstaGetInfo(LiteralDecoder.Decode(1097625617) + serverName, LEVEL_MINIMAL, out buff) != 0)
			{
				return null;
			}
			return ExtractWkstaInformation(buff);
		}
		catch
		{
			return null;
		}
		finally
		{
			if (buff != IntPtr.Zero) { NetApiBufferFree(buff); }
		}
	}

	private static WorkstationInfo? ExtractWkstaInformation(nint buff)
	{
		try
		{
			WorkstationInfo info;
			IntPtr ts = buff;
			info.PlatformId = (uint)Marshal.ReadInt32(ts);
			// Pointer-aligned as in the server layout. On 64-bit the offsets are 0, 8, 16, 24 and
			// 28.
			ts = IntPtr.Add(ts, IntPtr.Size);
			IntPtr yy = Marshal.ReadIntPtr(ts);
			info.ComputerName = (yy == IntPtr.Zero ? null : Marshal.PtrToStringUni(yy));
			ts = IntPtr.Add(ts, IntPtr.Size);
			IntPtr tsi = Marshal.ReadIntPtr(ts);
			info.LanGroup = (tsi == IntPtr.Zero ? null : Marshal.PtrToStringUni(tsi));
			ts = IntPtr.Add(ts, IntPtr.Size);
			info.VersionMajor = (uint)Marshal.ReadInt32(ts);
			ts = IntPtr.Add(ts, IntSize);
			info.VersionMinor = (uint)Marshal.ReadInt32(ts);
			return info;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Defines all information returned by detail level 101 of NetServerGetInfo.
	/// </summary>
	public struct ServerInfo
	{
		//names of member variables reversed from names in netapi32.dll
		//		platform_id;
		//		name;
		//		version_major;
		//		version_minor;
		//		type;
		//		comment;
		public PlatformKind PlatformId;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string? Name;
		public int VersionMajor;
		public int VersionMinor;
		public ServerKind ServerType;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string? Comment;
	}

	/// <summary>
	/// Defines the information returned by detail level 100 of the NetWkstaGetInfo native
	/// call.
	/// </summary>
	public struct WorkstationInfo
	{
		public uint PlatformId;
		public string? ComputerName;
		/// Name of the domain or workgroup to which the computer belongs.
		public string? LanGroup;

		/// <summary>Major version number of the operating system being used</summary>
		public uint VersionMajor;
		/// <summary>Minor version number of the operating system being used.</summary>
		public uint VersionMinor;
	}
}
