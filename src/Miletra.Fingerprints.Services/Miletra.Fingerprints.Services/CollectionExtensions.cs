// Missing product code: the IsEmpty() extension NetworkInterfaceListenerFilters (078) calls on its filter collection.
namespace Miletra.Fingerprints.Services;

internal static class CollectionExtensions
{
    public static bool IsEmpty<T>(this ICollection<T> source) => source.Count == 0;
}
