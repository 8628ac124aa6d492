/*
 * Treats a null sequence and an empty one alike; Any stops at the first element it finds.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable) =>
            enumerable == null || !enumerable.Any();
    }
}
