// Stand-in for EF Core 10's Microsoft.EntityFrameworkCore.Query.UpdateSettersBuilder<T> and the ExecuteUpdate(Async)
// overloads that take an Action on it: the setters given to the builder are turned into the EF Core 9 form
// (s => s.SetProperty(p1, v1).SetProperty(p2, v2)…) and run by EF Core 9's ExecuteUpdate as one SQL UPDATE.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Query;

namespace Microsoft.EntityFrameworkCore.Query
{
    public sealed class UpdateSettersBuilder<TSource>
    {
        internal List<(LambdaExpression Property, Expression Value)> Setters { get; } = [];

        public UpdateSettersBuilder<TSource> SetProperty<TProperty>(Expression<Func<TSource, TProperty>> propertyExpression, TProperty valueExpression)
        {
            Setters.Add((propertyExpression, Expression.Constant(valueExpression, typeof(TProperty))));
            return this;
        }

        public UpdateSettersBuilder<TSource> SetProperty<TProperty>(Expression<Func<TSource, TProperty>> propertyExpression, Expression<Func<TSource, TProperty>> valueExpression)
        {
            Setters.Add((propertyExpression, valueExpression));
            return this;
        }

        internal Expression<Func<SetPropertyCalls<TSource>, SetPropertyCalls<TSource>>> ToSetPropertyCalls()
        {
            var calls = Expression.Parameter(typeof(SetPropertyCalls<TSource>), "s");
            Expression body = calls;
            foreach (var (property, value) in Setters)
            {
                var propertyType = property.ReturnType;
                // SetProperty(Func<T,P>, P) for a constant, SetProperty(Func<T,P>, Func<T,P>) for an expression
                var method = typeof(SetPropertyCalls<TSource>).GetMethods()
                    .Where(m => m.Name == nameof(SetPropertyCalls<TSource>.SetProperty))
                    .Select(m => m.MakeGenericMethod(propertyType))
                    .Single(m => value is LambdaExpression
                        ? m.GetParameters()[1].ParameterType != propertyType
                        : m.GetParameters()[1].ParameterType == propertyType);
                body = Expression.Call(body, method, property, value);
            }
            return Expression.Lambda<Func<SetPropertyCalls<TSource>, SetPropertyCalls<TSource>>>(body, calls);
        }
    }
}

namespace Microsoft.EntityFrameworkCore
{
    public static class UpdateSettersBuilderExtensions
    {
        public static int ExecuteUpdate<TSource>(this IQueryable<TSource> source, Action<UpdateSettersBuilder<TSource>> setPropertyCalls)
            => source.ExecuteUpdate(Build(setPropertyCalls));

        public static Task<int> ExecuteUpdateAsync<TSource>(this IQueryable<TSource> source, Action<UpdateSettersBuilder<TSource>> setPropertyCalls, CancellationToken cancellationToken = default)
            => source.ExecuteUpdateAsync(Build(setPropertyCalls), cancellationToken);

        private static Expression<Func<SetPropertyCalls<TSource>, SetPropertyCalls<TSource>>> Build<TSource>(Action<UpdateSettersBuilder<TSource>> setPropertyCalls)
        {
            var builder = new UpdateSettersBuilder<TSource>();
            setPropertyCalls(builder);
            return builder.ToSetPropertyCalls();
        }
    }
}
