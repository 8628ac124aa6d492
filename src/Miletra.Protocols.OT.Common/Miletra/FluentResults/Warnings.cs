// Warnings of the product's FluentResults fork (the FluentResults package has none): a warning is a reason that
// is not an error, carried on a result whether it succeeds or fails.
namespace Miletra.FluentResults;

public interface IWarning : IReason;

public class Warning(string message) : IWarning
{
    public string Message { get; } = message;

    public Dictionary<string, object> Metadata { get; } = new();

    public override string ToString() => $"Warning: {Message}";
}

public static class WarningExtensions
{
    /// <summary>Adds the reasons as warnings: warnings stay warnings; errors and other reasons become warnings with their message.</summary>
    public static TResult WithWarnings<TResult>(this TResult result, IEnumerable<IReason> reasons) where TResult : ResultBase
    {
        foreach (var reason in reasons)
            result.Reasons.Add(reason as IWarning ?? new Warning(reason.Message));
        return result;
    }

    extension(ResultBase result)
    {
        public List<IWarning> Warnings => result.Reasons.OfType<IWarning>().ToList();
    }
}
