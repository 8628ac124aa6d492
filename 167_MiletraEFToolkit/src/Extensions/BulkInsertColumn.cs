/*
 * Describes a bulk insert column's name, value and store conversion delegates, type and length.
 */
using System;

namespace Miletra.EF.Toolkit.Extensions;

internal readonly record struct BulkInsertColumn(
    string ColumnName,
    Func<object, object?> GetValue,
    Func<object, object?> ConvertToStore,
    Type StoreType,
    int? MaxLength);
