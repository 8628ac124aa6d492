/*
 * Turns a DbUpdateException into multi-line diagnostic text. For each entity entry in the
 * exception it writes the entity type and state. For modified entries it also lists which property
 * names are modified and which are not. When a SqlException is found in the inner exception chain,
 * it appends that exception's error numbers, with extra hints for three of them.
 * GetSourceColumnName and IsValidSqlServerDatetime supply the name matching and date range checks
 * that those hints use.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Data.SqlTypes;
using System.Text;
using Miletra.EF.Toolkit.Extensions;
using System.Runtime.CompilerServices;

namespace Miletra.EF.Toolkit;

internal static class DbUpdateExceptionFormatter
{
    /// <summary>
    /// Returns an empty string when Entries is empty, because all output is produced inside the
    /// loop over entries.
    /// </summary>
    internal static string GetFormattedErrorMessage(this DbUpdateException dbUpdateException)
    {
        StringBuilder sb = new();
        // Only the first two levels of inner exceptions are searched; a SqlException nested deeper
        // leaves this null, and every SQL section is then skipped.
        SqlException? sqlException = dbUpdateException.InnerException as SqlException
            ?? dbUpdateException.InnerException?.InnerException as SqlException;

        foreach (EntityEntry? entityInError in dbUpdateException.Entries)
        {
            _ = sb.AppendLine($"Source Type: {entityInError.Entity.GetType().GetFormattedName()}, State: {entityInError.State}");

            if (entityInError.State is EntityState.Modified)
            {
                _ = sb.AppendLine();
                _ = sb.AppendLine($"Property Values:");

                foreach (PropertyEntry? prop in entityInError.Properties)
                {
                    _ = sb.AppendLine($"\t{(prop.IsModified ? "(Modified)\t\t" : "(Not Modified)\t")}{prop.Metadata.Name}");
                }
            }

            // The SqlException belongs to the whole exception, so its error list is repeated under
            // every entry, each time with hints drawn from that entry's properties.
            if (sqlException is not null)
            {
                _ = sb.AppendLine();
                _ = sb.AppendLine($"SQL Error Code(s):");
                foreach (SqlError error in sqlException.Errors)
                {
                    if (error.Number is 3621) //"The statement has been terminated"
                    {
                        continue;
                    }

                    _ = sb.AppendLine($"\t {error.Number}");

                    switch (error.Number)
                    {
                        // "Conversion failed when converting date and/or time from character string."
                        // https://docs.microsoft.com/en-us/sql/relational-databases/native-client-odbc-date-time/resolving-conversion-failed-when-converting-datetime-errors
                        // https://docs.microsoft.com/en-us/sql/connect/oledb/features/using-date-and-time-data-with-sql-server-oledb
                        // https://stackoverflow.com/questions/1357161/conversion-failed-when-converting-datetime-from-character-string-while-using-ad
                        // 242 is count as well for
                        // Msg 242: Implicit conversion from data type date to datetimeoffset produced an out ‑ of ‑ range value in Table-Valued Function
                        case 242:
                            _ = sb.AppendLine($"Invalid DateTime properties:");

                            foreach (PropertyEntry? invalidDateTimeCandidate in entityInError.Properties)
                            {
                                Type type = invalidDateTimeCandidate.Metadata.ClrType;
                                // Only DateTime and nullable DateTime properties yield a value;
                                // other CLR types and null values give null and are never
                                // reported.
                                DateTime? ct = type == typeof(DateTime?)
                                    ? (DateTime?)invalidDateTimeCandidate.CurrentValue
                                    : type == typeof(DateTime)
                                        ? (DateTime?)(DateTime?)invalidDateTimeCandidate.CurrentValue
                                        : null;
                                // Values outside the SqlDateTime range are reported; for example,
                                // an unset default(DateTime) lies below its minimum.
                                if (ct.HasValue && !IsValidSqlServerDatetime(ct.Value))
                                {
                                    _ = sb.AppendLine($"\t{invalidDateTimeCandidate.Metadata.Name} {type.GetFormattedName()}");
                                }
                            }
                            break;
                        case 547:
                            // May be null when the message has no quoted name or no underscore;
                            // then no property gets the marker, but all are still listed.
                            string? sourceColum = GetSourceColumnName(error.Message);

                            _ = sb.AppendLine($"Candidate foreign key properties:");
                            foreach (PropertyEntry? candidateForeignKeyProperty in entityInError.Properties)
                            {
                                Type type = candidateForeignKeyProperty.Metadata.ClrType;
                                // This is an ordinal substring match: an extracted name of
                                // CustomerId marks both CustomerId and PrimaryCustomerId, so more
                                // than one property can be starred.
                                bool match = sourceColum is not null && candidateForeignKeyProperty.Metadata.Name.Contains(sourceColum, StringComparison.Ordinal);
                                _ = sb.AppendLine($"\t{(match ? "(*)\t\t" : "    \t")}{candidateForeignKeyProperty.Metadata.Name} {type.GetFormattedName()}");
                            }

                            _ = sb.AppendLine($"(*) property may be the culprit but cannot be certain.");
                            break;
                        // Cannot insert duplicate key row in object '%.*ls' with unique index '%.*ls'. The duplicate key value is %ls.
                        // https://docs.microsoft.com/en-us/sql/relational-databases/errors-events/mssqlserver-2601-database-engine-error
                        case 2601:
                            _ = sb.AppendLine($"Property may be the culprit, if inconsistent key setup in configuration");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Parses only the first double-quoted segment of the message, removes any schema prefix, and
    /// returns the part after the first underscore; returns null when either quote or the
    /// underscore is missing.
    /// </summary>
    internal static string? GetSourceColumnName(string sqlException)
    {
        ReadOnlySpan<char> ex = sqlException.AsSpan();

        // extract value within first double quotes
        int firstQuote = ex.IndexOf('"');
        if (firstQuote < 0)
        {
            return null;
        }

        ReadOnlySpan<char> afterFirst = ex[(firstQuote + 1)..];
        int secondQuote = afterFirst.IndexOf('"');
        if (secondQuote < 0)
        {
            return null;
        }

        ReadOnlySpan<char> fkName = afterFirst[..secondQuote];

        // strip schema prefix (e.g. "dbo.")
        int lastDot = fkName.LastIndexOf('.');
        ReadOnlySpan<char> noSchema = lastDot >= 0 ? fkName[(lastDot + 1)..] : fkName;

        // first underscore separates table from column
        int firstUnderscore = noSchema.IndexOf('_');
        if (firstUnderscore < 0)
        {
            return null;
        }

        // For a quoted segment dbo.Orders_CustomerId this yields Orders_CustomerId and then
        // CustomerId; a trailing underscore gives an empty string, not null.
        return noSchema[(firstUnderscore + 1)..].ToString();
    }

    internal static bool IsValidSqlServerDatetime(this DateTime dateTime)
    {
        // Both bounds are inclusive, and the DateTime is compared as given, without regard to its
        // Kind.
        return dateTime >= SqlDateTime.MinValue.Value && dateTime <= SqlDateTime.MaxValue.Value;
    }
}
