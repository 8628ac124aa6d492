namespace PrineMex.Api;

/// <summary>Marks the assembly whose controllers the API serves (Configuration.ConfigureMiletraApis adds it as an application part).</summary>
public interface IMiletraApisMarker;
