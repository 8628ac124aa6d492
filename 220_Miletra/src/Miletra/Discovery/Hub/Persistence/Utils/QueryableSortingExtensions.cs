using System.Linq.Expressions;
using System.Reflection;

namespace Miletra.Discovery.Hub.Persistence.Utils;

public static class QueryableSortingExtensions
{
    private static IOrderedQueryable<T> ApplyOrdering<T>(IQueryable<T> query, string propertyName, string operation)
    {
        var type = typeof(T);
        var parameter = Expression.Parameter(type, "x");
        Expression property = parameter;
        var propertyNames = propertyName.Split('.');
        foreach (var prop in propertyNames)
        {
            var propertyInfo = type.GetProperty(prop);
            if (propertyInfo is null)
            {
                continue;
            }

            property = Expression.Property(property, propertyInfo);
            type = propertyInfo.PropertyType;
        }

        var lambda = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeof(T), type), property, parameter);

        var methodInfos = typeof(Queryable).GetMethods();
        var methodInfo = methodInfos
            .Single(c => c.Name == operation && c.IsGenericMethodDefinition && c.GetGenericArguments().Length == 2 && c.GetParameters().Length == 2)
            .MakeGenericMethod(typeof(T), type);

        var result = methodInfo.Invoke(null, [query, lambda]);
        return result is null
            ? throw new InvalidOperationException("Result of orderBy query shouldn't be null")
            : (IOrderedQueryable<T>)result;
    }
}
