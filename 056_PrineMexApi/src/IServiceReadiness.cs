namespace PrineMex.Api;

/// <summary>
///   Reports and sets whether the service is ready for traffic.
/// </summary>
public interface IServiceReadiness
{
  /// <summary>Whether the service is ready to serve requests.</summary>
  bool IsReady { get; }

  /// <summary>Marks the service ready for traffic.</summary>
  void MarkReady();

  /// <summary>Marks the service not ready.</summary>
  void MarkNotReady();
}
