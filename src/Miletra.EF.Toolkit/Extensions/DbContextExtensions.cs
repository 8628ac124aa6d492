using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Miletra.EF.Toolkit.Extensions;

public static class DbContextExtensions
{
    /// <summary>
    /// Adds the entity when no row has its primary key; else copies its values onto the stored row,
    /// so only the values that differ are written, and returns the stored row.
    /// </summary>
    public static T AddOrUpdate<T>(this DbContext context, T entity) where T : class
    {
        var key = context.Model.FindEntityType(typeof(T))?.FindPrimaryKey()
                  ?? throw new InvalidOperationException($"{typeof(T).Name} has no primary key in the model.");
        var keyValues = key.Properties.Select(p => p.PropertyInfo!.GetValue(entity)).ToArray();
        var existing = keyValues.Any(v => v is null) ? null : context.Set<T>().Find(keyValues);
        if (existing is null)
        {
            context.Add(entity);
            return entity;
        }

        context.Entry(existing).CurrentValues.SetValues(entity);
        return existing;
    }

    public static IReadOnlyList<T> AddOrUpdateRange<T>(this DbContext context, IEnumerable<T> entities) where T : class
        => entities.Select(context.AddOrUpdate).ToList();

    /// <summary>
    /// The table of <typeparamref name="T"/> and its columns as bulk copy needs them: every mapped
    /// property the database does not generate on insert.
    /// </summary>
    internal static (string TableName, IReadOnlyList<BulkInsertColumn> Columns) GetBulkInsertMapping<T>(this DbContext context)
    {
        var entityType = context.Model.FindEntityType(typeof(T))
                         ?? throw new InvalidOperationException($"{typeof(T).Name} is not part of the model.");
        var table = StoreObjectIdentifier.Table(entityType.GetTableName()!, entityType.GetSchema());
        var columns = entityType.GetProperties()
            .Where(p => p.PropertyInfo is not null && (p.ValueGenerated & ValueGenerated.OnAdd) == 0)
            .Select(p =>
            {
                var converter = p.GetValueConverter() ?? p.GetTypeMapping().Converter;
                var property = p.PropertyInfo!;
                return new BulkInsertColumn(
                    p.GetColumnName(table)!,
                    property.GetValue,
                    converter is null ? null : converter.ConvertToProvider,
                    Nullable.GetUnderlyingType(converter?.ProviderClrType ?? p.ClrType) ?? converter?.ProviderClrType ?? p.ClrType,
                    p.GetMaxLength());
            })
            .ToList();
        return (table.Schema is null ? table.Name : $"{table.Schema}.{table.Name}", columns);
    }
}

public static class ExpressionExtensions
{
    /// <summary>The property an expression such as <c>x =&gt; x.Name</c> reads.</summary>
    public static PropertyInfo GetPropertyInfo<T, TValue>(this Expression<Func<T, TValue>> expression)
    {
        var body = expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;
        return (body as MemberExpression)?.Member as PropertyInfo
               ?? throw new ArgumentException($"'{expression}' does not read a property.", nameof(expression));
    }
}
