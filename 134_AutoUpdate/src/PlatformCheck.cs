/// <summary>
/// Checks the Windows version and whether sessions are supported.
/// </summary>
internal static class PlatformCheck
{
  private static readonly bool isVistaOrLater;
  private static readonly bool hasSessionSupport;

  static PlatformCheck()
  {
    global::System.OperatingSystem os = global::System.Environment.OSVersion;
    // Win32NT with version 6.0 or higher counts as Vista or later. On any other system the session
    // check is skipped and hasSessionSupport keeps its default of false, which an exception from
    // the check also yields.
    isVistaOrLater = os.Platform == global::System.PlatformID.Win32NT && os.Version >= new global::System.Version(6, 0);
    if (PlatformCheck.IsVistaOrLater())
    {
      try
      {
        hasSessionSupport = PlatformCheck.CheckSessionSupport(os);
      }
      catch
      {
        hasSessionSupport = false;
      }
    }
  }

  public static bool IsVistaOrLater() => isVistaOrLater;

  public static bool HasSessionSupport() => hasSessionSupport;

  [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  private static bool CheckSessionSupport(global::System.OperatingSystem os)
  {
    // Reports no session support only on Win32NT below 6.2.9200 when the current process runs in
    // session 0. For example, version 6.1 in session 0 gives false, and in session 1 gives true.
    if (os.Platform == global::System.PlatformID.Win32NT && os.Version < new global::System.Version(6, 2, 9200) && global::System.Diagnostics.Process.GetCurrentProcess().SessionId == 0)
      return false;
    return true;
  }
}
