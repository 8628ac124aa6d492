/*
 * Pairs a data adapter with the table it works on.
 */
using System.Data.Common;
using System.Data;

internal sealed class ArrayAdapterTable
{
    public DbDataAdapter Adapter;
    public DataTable Table;
}
