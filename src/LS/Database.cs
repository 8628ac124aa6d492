using System.Data;

namespace LS
{
    /// <summary>The older form of the DB helper some pages call: a query's rows as a DataSet of one table.</summary>
    public static class Database
    {
        public static DataSet ExecSelect(string sql, params IDbDataParameter[] parameters)
        {
            var set = new DataSet();
            set.Tables.Add(DB.ExecuteDataset(sql, parameters));
            return set;
        }
    }
}
