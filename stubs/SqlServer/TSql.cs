// Stand-in for SQL Server: the product's database is SQL Server; here it runs on MariaDB (sql_mode=MSSQL, see
// db/mariadb.cnf). MariaDB takes most of the product's T-SQL as it is; this class rewrites the few forms it lacks
// (TOP n, table hints WITH (NOLOCK|ROWLOCK|UPDLOCK|HOLDLOCK), 2-argument ISNULL, GETDATE(), GETUTCDATE(), DATEADD, datetime - GETDATE(), EXEC proc, + between strings, COL_LENGTH,
// SET IDENTITY_INSERT, CAST AS NVARCHAR(MAX), DB_NAME(), COLLATE DATABASE_DEFAULT (the database's own collation, MariaDB's without a COLLATE), IF @@ROWCOUNT = 0 after a statement, batches of one-line DML statements without semicolons, and IS_SRVROLEMEMBER('dbcreator') and HAS_PERMS_BY_NAME(db, 'DATABASE', 'BACKUP DATABASE')
// as the connected user's MariaDB privileges; BACKUP DATABASE has no equivalent and stays as it is, failing) and leaves string literals as they are, but for their backslashes, which T-SQL takes as plain characters.
using System.Text;
using System.Text.RegularExpressions;

namespace Miletra.SqlServer
{
    public static class TSql
    {
        private static readonly Regex Top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*(\(\s*(?<n>[^)]+?)\s*\)|(?<n>\d+|@\w+))\s", RegexOptions.IgnoreCase);
        private static readonly Regex NoLock = new Regex(@"\s*\bWITH\s*\(\s*(NOLOCK|ROWLOCK|UPDLOCK|HOLDLOCK)(\s*,\s*(NOLOCK|ROWLOCK|UPDLOCK|HOLDLOCK))*\s*\)|\s*\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex GetUtcDate = new Regex(@"\bGETUTCDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        // CAST(x AS NVARCHAR(MAX)) / VARCHAR(MAX): MariaDB casts to CHAR.
        private static readonly Regex CastMax = new Regex(@"\bAS\s+N?VARCHAR\s*\(\s*MAX\s*\)", RegexOptions.IgnoreCase);
        // CAST(x AS nvarchar(n)): MariaDB casts to CHAR(n)
        private static readonly Regex CastLength = new Regex(@"\bAS\s+N?VARCHAR\s*\(\s*(?<n>\d+)\s*\)", RegexOptions.IgnoreCase);
        // T-SQL's string concatenation: parameters, string literals, columns and COALESCE/ISNULL calls joined by + (at least one
        // literal), e.g. @d + '\' + @u, COALESCE(Caption, '') + ' ' + COALESCE(OtherTypeDescription, ''); a keyword (CASE … END) is no term.
        private const string ConcatTerm = @"(?:@\w+|\u0001\d+\u0002|(?:COALESCE|IFNULL)\s*\([^()]*\)|(?!(?:END|THEN|ELSE|WHEN|AND|OR|NOT|LIKE|IN|IS|AS|ON|SELECT|WHERE|FROM|BY|NULL)\b)[A-Za-z_][\w.]*)";
        private static readonly Regex Concat = new Regex(@"(?<![\w.\]@])" + ConcatTerm + @"(?:\s*\+\s*" + ConcatTerm + ")+", RegexOptions.IgnoreCase);
        // COL_LENGTH('[dbo.]table', 'column'): NULL when the column is missing; the byte length of a character column, else 1.
        private static readonly Regex ColLength = new Regex(@"\bCOL_LENGTH\s*\(\s*(?<t>\u0001\d+\u0002)\s*,\s*(?<c>\u0001\d+\u0002)\s*\)", RegexOptions.IgnoreCase);
        // MariaDB takes explicit values in an AUTO_INCREMENT column without a switch: SET IDENTITY_INSERT t ON|OFF does nothing (DO 0).
        private static readonly Regex IdentityInsert = new Regex(@"\bSET\s+IDENTITY_INSERT\s+[\w.\[\]]+\s+(ON|OFF)\b", RegexOptions.IgnoreCase);
        // DATEADD(unit, n, date): MariaDB's TIMESTAMPADD takes the same arguments in the same order.
        private static readonly Regex DateAdd = new Regex(@"\bDATEADD\s*\(\s*(?<u>year|yyyy|yy|quarter|qq|q|month|mm|m|week|wk|ww|day|dd|d|hour|hh|minute|mi|n|second|ss|s)\s*,", RegexOptions.IgnoreCase);
        private static readonly System.Collections.Generic.Dictionary<string, string> DateAddUnits = new(System.StringComparer.OrdinalIgnoreCase)
        {
            ["year"] = "YEAR", ["yyyy"] = "YEAR", ["yy"] = "YEAR", ["quarter"] = "QUARTER", ["qq"] = "QUARTER", ["q"] = "QUARTER",
            ["month"] = "MONTH", ["mm"] = "MONTH", ["m"] = "MONTH", ["week"] = "WEEK", ["wk"] = "WEEK", ["ww"] = "WEEK",
            ["day"] = "DAY", ["dd"] = "DAY", ["d"] = "DAY", ["hour"] = "HOUR", ["hh"] = "HOUR",
            ["minute"] = "MINUTE", ["mi"] = "MINUTE", ["n"] = "MINUTE", ["second"] = "SECOND", ["ss"] = "SECOND", ["s"] = "SECOND",
        };
        // column - GETDATE(): SQL Server gives the difference of two datetimes as a datetime counted from 1900-01-01 (before it when negative).
        private static readonly Regex DateMinusNow = new Regex(@"(?<![\w.@])(?<d>[A-Za-z_][\w.]*)\s*-\s*GETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex DbName = new Regex(@"\bDB_NAME\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex CollateDefault = new Regex(@"\s+COLLATE\s+DATABASE_DEFAULT\b", RegexOptions.IgnoreCase);
        // The grantee as information_schema writes it, 'user'@'host', for the connected user.
        private const string Grantee = "CONCAT('''', SUBSTRING_INDEX(CURRENT_USER(), '@', 1), '''@''', SUBSTRING_INDEX(CURRENT_USER(), '@', -1), '''')";
        // IS_SRVROLEMEMBER('dbcreator'): 1 when the user may create, alter and drop any database (global CREATE, ALTER, DROP); NULL for another role.
        private static readonly Regex SrvRole = new Regex(@"\bIS_SRVROLEMEMBER\s*\(\s*(?<r>\u0001\d+\u0002)\s*\)", RegexOptions.IgnoreCase);
        // HAS_PERMS_BY_NAME(db, 'DATABASE', 'BACKUP DATABASE'): 1 when the user may read and lock the database's tables (SELECT and LOCK TABLES, global or on db), what a dump needs.
        private static readonly Regex HasPerms = new Regex(@"\bHAS_PERMS_BY_NAME\s*\(\s*(?<s>[^,]+?)\s*,\s*(?<c>\u0001\d+\u0002)\s*,\s*(?<p>\u0001\d+\u0002)\s*\)", RegexOptions.IgnoreCase);
        // "stmt; IF @@ROWCOUNT = 0 other" (an upsert): MariaDB runs IF only in a compound statement, and has ROW_COUNT() for @@ROWCOUNT.
        private static readonly Regex IfRowCount = new Regex(@"^(?<first>[^;]+);\s*IF\s+@@ROWCOUNT\s*=\s*0\s+(?<then>[^;]+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex InSubquery = new Regex(@"\bIN\s*\(\s*$", RegexOptions.IgnoreCase);
        // a column name SQL Server allows and MariaDB reserves (htblspecialrulesconditions.condition) is quoted
        private static readonly Regex ReservedName = new Regex(@"(?<![\w`\[@.])\bcondition\b(?![\w`\]])", RegexOptions.IgnoreCase);
        // a batch of one-line DELETE/UPDATE/INSERT statements, each on its own line without a semicolon (T-SQL needs none; MariaDB does)
        private const string Dml = @"(?:DELETE\b|UPDATE\s+[\w.\[\]]+\s+SET\b|INSERT\s+INTO\b)";
        private static readonly Regex DmlLines = new Regex(@"^\s*(?:" + Dml + @"[^\r\n;]*\r?\n\s*)+" + Dml + @"[^\r\n;]*$", RegexOptions.IgnoreCase);
        private static readonly Regex Exec = new Regex(@"^\s*EXEC(UTE)?\s+(?:dbo\.)?(?<proc>[\w\[\]]+)\s*(?<args>[^;]*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Returns the statement in MariaDB's dialect.</summary>
        public static string ToMariaDb(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var exec = Exec.Match(sql);
            if (exec.Success && !sql.TrimStart().StartsWith("EXEC('", System.StringComparison.OrdinalIgnoreCase))
                return "CALL " + exec.Groups["proc"].Value.Trim('[', ']') + "(" + exec.Groups["args"].Value + ")";
            var masked = Mask(sql, out var literals);
            masked = NoLock.Replace(masked, "");
            masked = IdentityInsert.Replace(masked, "DO 0");
            masked = ColLength.Replace(masked, "(SELECT MAX(IFNULL(CHARACTER_OCTET_LENGTH, 1)) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = SUBSTRING_INDEX(${t}, '.', -1) AND COLUMN_NAME = ${c})");
            masked = DbName.Replace(masked, "DATABASE()");
            masked = CollateDefault.Replace(masked, "");
            masked = SrvRole.Replace(masked, "(CASE WHEN UPPER(${r}) = 'DBCREATOR' THEN (SELECT COUNT(DISTINCT PRIVILEGE_TYPE) = 3 FROM information_schema.USER_PRIVILEGES WHERE GRANTEE = " + Grantee + " AND PRIVILEGE_TYPE IN ('CREATE', 'ALTER', 'DROP')) END)");
            masked = HasPerms.Replace(masked, "(CASE WHEN UPPER(${c}) = 'DATABASE' AND UPPER(${p}) = 'BACKUP DATABASE' THEN (SELECT COUNT(DISTINCT PRIVILEGE_TYPE) = 2 FROM (SELECT GRANTEE, PRIVILEGE_TYPE FROM information_schema.USER_PRIVILEGES UNION ALL SELECT GRANTEE, PRIVILEGE_TYPE FROM information_schema.SCHEMA_PRIVILEGES WHERE TABLE_SCHEMA = ${s}) p WHERE GRANTEE = " + Grantee + " AND PRIVILEGE_TYPE IN ('SELECT', 'LOCK TABLES')) END)");
            masked = IsNull.Replace(masked, "IFNULL(");
            masked = ReservedName.Replace(masked, "`$0`");
            masked = DateMinusNow.Replace(masked, "TIMESTAMPADD(MICROSECOND, TIMESTAMPDIFF(MICROSECOND, NOW(), ${d}), TIMESTAMP'1900-01-01 00:00:00')");
            masked = GetDate.Replace(masked, "NOW()");
            masked = GetUtcDate.Replace(masked, "UTC_TIMESTAMP()");
            masked = DateAdd.Replace(masked, m => "TIMESTAMPADD(" + DateAddUnits[m.Groups["u"].Value] + ",");
            masked = CastMax.Replace(masked, "AS CHAR");
            masked = CastLength.Replace(masked, "AS CHAR(${n})");
            if (DmlLines.IsMatch(masked)) masked = Regex.Replace(masked.Trim(), @"\s*\r?\n(?=\s*" + Dml + ")", ";\n", RegexOptions.IgnoreCase);
            masked = MoveTop(masked);
            masked = IfRowCount.Replace(masked, "BEGIN NOT ATOMIC ${first}; IF ROW_COUNT() = 0 THEN ${then}; END IF; END");
            masked = Concat.Replace(masked, m => m.Value.IndexOf('\u0001') < 0 ? m.Value : "CONCAT(" + Regex.Replace(m.Value, @"\s*\+\s*", ", ") + ")");
            return Unmask(masked, literals);
        }

        // SELECT TOP n ... becomes SELECT ... LIMIT n, the LIMIT placed where that SELECT ends: at the closing
        // parenthesis of its subquery, a UNION, a semicolon or the end of the text.
        private static string MoveTop(string sql)
        {
            Match m;
            while ((m = Top.Match(sql)).Success)
            {
                var n = m.Groups["n"].Value;
                var head = "SELECT" + m.Groups[1].Value + " ";
                var rest = sql.Substring(m.Index + m.Length);
                var end = EndOfSelect(rest);
                // MariaDB takes no LIMIT in an IN (...) subquery, but in a derived table inside it
                var inList = InSubquery.IsMatch(sql.Substring(0, m.Index));
                sql = sql.Substring(0, m.Index) + (inList ? "SELECT * FROM (" : "") + head + rest.Substring(0, end).TrimEnd() + " LIMIT " + n + (inList ? ") AS top_rows" : "") + (end < rest.Length ? " " : "") + rest.Substring(end);
            }
            return sql;
        }

        private static int EndOfSelect(string s)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '(') depth++;
                else if (c == ')') { if (depth == 0) return i; depth--; }
                else if (c == ';' && depth == 0) return i;
                else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(s[i - 1])) &&
                         string.Compare(s, i, "UNION", 0, 5, System.StringComparison.OrdinalIgnoreCase) == 0 &&
                         (i + 5 == s.Length || !char.IsLetterOrDigit(s[i + 5]))) return i;
            }
            return s.Length;
        }

        // String literals are swapped for placeholders so that no rewrite touches them.
        private static string Mask(string sql, out System.Collections.Generic.List<string> literals)
        {
            literals = new System.Collections.Generic.List<string>();
            var sb = new StringBuilder(sql.Length);
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'') { sb.Append(sql[i]); continue; }
                int j = i + 1;
                while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                literals.Add(sql.Substring(i, System.Math.Min(j, sql.Length - 1) - i + 1));
                sb.Append('\u0001').Append(literals.Count - 1).Append('\u0002');
                i = j;
            }
            return sb.ToString();
        }

        private static string Unmask(string sql, System.Collections.Generic.List<string> literals) =>
            literals.Count == 0 ? sql : Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)].Replace("\\", "\\\\")); // (a backslash is no escape in T-SQL)
    }
}
