using PrineMex.Utilities.Jobs;
using System;
using System.Configuration;

/// <summary>
/// Job that runs mDNS discovery.
/// </summary>
internal sealed class MdnsDiscoveryJob : JobDefinition
{
  private readonly ICancelableWorker mdnsDiscovery;
  /// <summary>
  /// Initializes a new instance of the <see cref="MdnsDiscoveryJob"/> class.
  /// </summary>
  /// <param name="mdnsDiscovery">The mDNS discovery.</param>
  public MdnsDiscoveryJob(ICancelableWorker mdnsDiscovery)
    : base(DnsSdSweepJob.CacheLifetime, null, triggerAsSingleton: true)
  {
    TriggerOnStartup = true;
    this.mdnsDiscovery = mdnsDiscovery ?? throw new ArgumentNullException("mdnsDiscovery");
  }
  /// <summary>
  /// Determines whether [is job enabled by configuration].
  /// </summary>
  /// <returns></returns>
  public static bool IsEnabled()
  {
    return IsEnabled(ConfigurationManager.AppSettings["RunMdnsDiscoveryJobs"]);
  }
  /// <summary>
  /// Determines whether [is job enabled by configuration] [the specified configuration value].
  /// </summary>
  /// <param name="configurationValue">The configuration value.</param>
  /// <returns>
  ///   <c>true</c> if [is job enabled by configuration] [the specified configuration value]; otherwise, <c>false</c>.
  /// </returns>
  internal static bool IsEnabled(string configurationValue)
  {
    // A missing setting means enabled; any present value other than exactly "1" disables, so
    // "true", " 1" or "" all turn the job off.
    if (configurationValue != null)
    {
      return configurationValue == "1";
    }
    return true;
  }
  /// <summary>
  /// Executes this job.
  /// </summary>
  /// <param name="args">Optional arguments for this job</param>
  public override void Execute(JobExecutionResultEventArgs args)
  {
   // Blocks on the app-wide lifetime token so shutdown stops discovery rather than a per-run
   // token.
   mdnsDiscovery.HandleCancellation(PrineMex.Utilities.PrineMexLifetime.PrineMexLifetime.Token);
  }
}
