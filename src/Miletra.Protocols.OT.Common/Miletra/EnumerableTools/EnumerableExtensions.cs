namespace Miletra.EnumerableTools;

public static class EnumerableExtensions
{
    public static bool IsNullOrEmpty<T>(this IReadOnlyCollection<T>? source) => source is null || source.Count == 0;

    public static bool IsNotEmpty<T>(this IReadOnlyCollection<T>? source) => source is not null && source.Count > 0;
}
