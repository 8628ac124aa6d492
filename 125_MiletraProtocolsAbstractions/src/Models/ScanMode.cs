namespace Miletra.Protocols.Abstractions.Models;

/// <summary>
/// Represents the scan mode for network operations.
/// </summary>
public enum ScanMode
{
    /// <summary>
    /// Shallow scan, only retrieving minimal information.
    /// </summary>
    Shallow = 0,

    /// <summary>
    /// Standard scan, retrieving common information.
    /// </summary>
    Standard = 1,

    /// <summary>
    /// Deep scan, retrieving extensive information.
    /// </summary>
    Deep = 2
}
