namespace Miletra.FluentResults;

/// <summary>
/// Missing member of the product's FluentResults flavour (called by ArpClient and WindowsArpScanner in their log
/// lines): the message of a failed result's first error.
/// </summary>
internal static class ResultExtensions
{
    internal static string? GetFirstErrorMessage(this ResultBase result) => result.Errors.FirstOrDefault()?.Message;
}
