/*
 * Adapts a log4net logger to the Microsoft.Extensions.Logging interfaces, forwarding messages with
 * typeof(T) as the declaring type. Each Log call first runs IsEnabled, which reads two app
 * settings on every call and takes the higher of the section and "DefaultLogLevel" integer
 * thresholds. Only if that passes is the log4net logger's own level flag checked. Scopes are
 * accepted but do nothing.
 */
using System;
using System.Configuration;
using System.Globalization;

namespace PrineMex
{
  public partial class ScanningLogAdapter<T> : Microsoft.Extensions.Logging.ILogger<T>, Microsoft.Extensions.Logging.ILogger
  {
    private readonly log4net.ILog logger;
    /// <summary>
    /// Name of the appSettings key holding this section's numeric threshold; it is looked up on
    /// every IsEnabled call, so config changes apply without rebuilding the adapter.
    /// </summary>
    private readonly string logSectionAppSettingKey;

    public ScanningLogAdapter(log4net.ILog logger, string logSectionAppSettingKey)
    {
      this.logger = logger;
      this.logSectionAppSettingKey = logSectionAppSettingKey;
    }

    public void Log<TState>(
      Microsoft.Extensions.Logging.LogLevel logLevel,
      Microsoft.Extensions.Logging.EventId eventId,
      TState state,
      Exception exception,
      Func<TState, Exception, string> formatter)
    {
      // Trace and None never pass IsEnabled, because CheckLog4NetIfIsEnabled returns false for
      // them, so those calls return here.
      if (!this.IsEnabled(logLevel))
        return;
      log4net.Core.ILogger implLogger = this.logger.Logger;
      Type declaringType = typeof (T);
      log4net.Core.Level level = ScanningLogAdapter<T>.ConvertLogLevel(logLevel);
      // A formatter that is missing or returns null falls back to state.ToString(); a null state
      // gives an empty message.
      string str = formatter != null ? formatter(state, exception) : null;
      if (str == null)
        str = state?.ToString() ?? string.Empty;
      implLogger.Log(declaringType, level, (object) str, exception);
    }

    internal static bool IsLevelAllowed(
      Microsoft.Extensions.Logging.LogLevel level,
      string sectionLogLevel,
      string generalLogLevel)
    {
      if (level == Microsoft.Extensions.Logging.LogLevel.None)
        return false;
      // A negative threshold means neither setting parsed as an integer, so everything is blocked.
      int threshold = ScanningLogAdapter<T>.GetConfiguredThreshold(sectionLogLevel, generalLogLevel);
      if (threshold < 0)
        return false;
      // The level's severity is compared as its integer value: it passes when at or below the
      // threshold.
      return (int) ScanningLogAdapter<T>.ConvertToSeverity(level) <= threshold;
    }

    internal static int GetConfiguredThreshold(string sectionLogLevel, string generalLogLevel)
    {
      // An unparseable or missing setting becomes -1, so the other one wins; for example, section
      // "3" with no default gives max(3, -1) = 3.
      return Math.Max(ScanningLogAdapter<T>.ParseLogLevel(sectionLogLevel), ScanningLogAdapter<T>.ParseLogLevel(generalLogLevel));
    }

    private static int ParseLogLevel(string logLevel)
    {
      int result;
      // Invariant culture keeps parsing of values like "-2" independent of machine locale.
      return !int.TryParse(logLevel, NumberStyles.Integer, (IFormatProvider) CultureInfo.InvariantCulture, out result) ? -1 : result;
    }

    private static ScanningLogAdapter<T>.Severity ConvertToSeverity(
      Microsoft.Extensions.Logging.LogLevel level)
    {
      // Each level maps to the severity named one step lower (Critical to ERROR, Error to WARN,
      // and so on). Values outside the enum fall back to TRACE.
      switch (level)
      {
        case Microsoft.Extensions.Logging.LogLevel.Critical:
          return ScanningLogAdapter<T>.Severity.ERROR;
        case Microsoft.Extensions.Logging.LogLevel.Error:
          return ScanningLogAdapter<T>.Severity.WARN;
        case Microsoft.Extensions.Logging.LogLevel.Warning:
          return ScanningLogAdapter<T>.Severity.INFORM;
        case Microsoft.Extensions.Logging.LogLevel.Information:
          return ScanningLogAdapter<T>.Severity.DEBUG;
        case Microsoft.Extensions.Logging.LogLevel.Debug:
          return ScanningLogAdapter<T>.Severity.VERBOSE;
        case Microsoft.Extensions.Logging.LogLevel.Trace:
          return ScanningLogAdapter<T>.Severity.TRACE;
        default:
          return ScanningLogAdapter<T>.Severity.TRACE;
      }
    }

    private static log4net.Core.Level ConvertLogLevel(
      Microsoft.Extensions.Logging.LogLevel level)
    {
      // Values outside the enum map to Off.
      switch (level)
      {
        case Microsoft.Extensions.Logging.LogLevel.None:
          return log4net.Core.Level.Off;
        case Microsoft.Extensions.Logging.LogLevel.Critical:
          return log4net.Core.Level.Fatal;
        case Microsoft.Extensions.Logging.LogLevel.Error:
          return log4net.Core.Level.Error;
        case Microsoft.Extensions.Logging.LogLevel.Warning:
          return log4net.Core.Level.Warn;
        case Microsoft.Extensions.Logging.LogLevel.Information:
          return log4net.Core.Level.Info;
        case Microsoft.Extensions.Logging.LogLevel.Debug:
          return log4net.Core.Level.Debug;
        case Microsoft.Extensions.Logging.LogLevel.Trace:
          return log4net.Core.Level.Trace;
        default:
          return log4net.Core.Level.Off;
      }
    }

    public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
    {
      // Both gates must pass, and && skips the log4net check when the config gate already fails.
      return ScanningLogAdapter<T>.IsLevelAllowed(logLevel, ConfigurationManager.AppSettings.Get(this.logSectionAppSettingKey), ConfigurationManager.AppSettings.Get("DefaultLogLevel")) && this.CheckLog4NetIfIsEnabled(logLevel);
    }

    private bool CheckLog4NetIfIsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
    {
      switch (logLevel)
      {
        case Microsoft.Extensions.Logging.LogLevel.Debug:
          return this.logger.IsDebugEnabled;
        case Microsoft.Extensions.Logging.LogLevel.Information:
          return this.logger.IsInfoEnabled;
        case Microsoft.Extensions.Logging.LogLevel.Warning:
          return this.logger.IsWarnEnabled;
        case Microsoft.Extensions.Logging.LogLevel.Error:
          return this.logger.IsErrorEnabled;
        case Microsoft.Extensions.Logging.LogLevel.Critical:
          return this.logger.IsFatalEnabled;
        default:
          return false;
      }
    }

    /// <summary>
    /// Every call returns the same shared no-op instance, so disposing it has no effect.
    /// </summary>
    public IDisposable BeginScope<TState>(TState state) => ScanningLogAdapter<T>.NullScope.Instance;

    private sealed class NullScope : IDisposable
    {
      internal static readonly ScanningLogAdapter<T>.NullScope Instance = new ScanningLogAdapter<T>.NullScope();

      public void Dispose()
      {
      }
    }
  }
}
