using System;
using System.Data;
using System.Text;
using PrineMex.DL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Sql;

namespace PrineMex;

/// <summary>
/// Enforces the floor reporting SQL Server compatibility level.
/// The EF Core provider keys its translator on the reported compatibility level instead of checking SQL support at
/// runtime, so a level below 130 produces queries SQL Server rejects. Raised in place, or scanning is paused.
/// </summary>
public sealed class DbCompatibilityLevelEnforcer
{
    private const int RequiredCompatibilityLevel = 130;

    private readonly IDB _db;

    /// <summary>
    /// True when a level below the floor could not be raised and scanning had to be paused
    /// </summary>
    public bool ScanningBlocked { get; private set; }

    /// <summary>Create an enforcer that reads and alters the target database via <paramref name="db"/>.</summary>
    /// <param name="db">Database access used to read and alter the compatibility level.</param>
    public DbCompatibilityLevelEnforcer(IDB db)
    {
        _db = db ?? throw new ArgumentNullException(nameof(db));
    }

    /// <summary>
    /// Bring the database up to the floor when it is below it. At most one raise per call. Returns the level queries
    /// can run at.
    /// </summary>
    /// <param name="currentLevel">Compatibility level currently reported by the database.</param>
    /// <param name="dbName">Database name, used for logging and the ALTER DATABASE statement.</param>
    /// <param name="isLocalDb">True for LocalDB targets.</param>
    /// <param name="engineMajor">SQL Server engine major version; zero when unknown.</param>
    /// <param name="engine">Detected SQL Server engine flavour.</param>
    /// <param name="connection">Open connection used to issue the ALTER DATABASE when a raise is needed.</param>
    /// <returns>The compatibility level that scanning queries can run at.</returns>
    public int Enforce(int currentLevel, string dbName, bool isLocalDb, int engineMajor,
        SqlServerEngines engine, IDbConnection connection)
    {
        // The decision is pure and static so it can be exercised without a database.
        var action = DecideAction(isLocalDb, engineMajor, currentLevel, engine);

        switch (action.Kind)
        {
            case ActionKind.Raise:
                return Raise(action.Target, currentLevel, dbName, isLocalDb, connection);

            case ActionKind.BlockScanning:
                Block(action.Reason, currentLevel, dbName);
                return currentLevel;

            // NoAction leaves the level untouched and scanning unblocked.
            default:
                return currentLevel;
        }
    }

    /// <summary>
    /// Returns exactly one action: no action, a raise to a target level, or a block with a reason.
    /// </summary>
    internal static CompatibilityAction DecideAction(bool isLocalDb, int engineMajor, int currentLevel, SqlServerEngines engine)
    {
        // Azure SQL and Linux engines are treated as able to alter even when engineMajor is
        // unknown.
        var isVersionPropertyEngine = engine is SqlServerEngines.AzureSql or SqlServerEngines.Linux;

        // An unknown major version on other engines gives no action, since neither a target nor
        // eligibility can be judged.
        if (engineMajor <= 0 && !isVersionPropertyEngine)
            return CompatibilityAction.CreateNoAction();

        if (isLocalDb)
        {
            // LocalDB is raised to its engine's own native level, e.g. major 15 gives 150, even
            // when already at or above 130.
            var nextLevel = engineMajor * 10;
            return currentLevel >= nextLevel ? CompatibilityAction.CreateNoAction() : CompatibilityAction.CreateRaise(nextLevel);
        }

        if (currentLevel >= RequiredCompatibilityLevel)
            return CompatibilityAction.CreateNoAction();

        // Engine major 13 is the first whose native level reaches 130; older engines cannot be set
        // that high.
        var isAlterEligibleEngine = engineMajor >= 13 || isVersionPropertyEngine;

        if (!isAlterEligibleEngine)
            return CompatibilityAction.CreateBlock(BlockReason.EngineTooOld);

        return CompatibilityAction.CreateRaise(RequiredCompatibilityLevel);
    }

    private int Raise(int target, int currentLevel, string dbName, bool isLocalDb, IDbConnection connection)
    {
        if (TryRaise(dbName, target, connection))
        {
            // The shared EF level is updated only after the ALTER succeeds, so the translator
            // never assumes a level the database lacks.
            DatabaseContext.CompatibilityLevel = target;
            Logger.Info($"Raised SQL Server compatibility level of [{dbName}] to {target}.");
            return target;
        }

        // A failed LocalDB raise is logged but never blocks scanning; queries continue at the
        // current level.
        if (isLocalDb)
        {
            Logger.Error($"Could not raise the LocalDB [{dbName}] compatibility level to {target}; " +
                         $"continuing with EF compatibility level {currentLevel}.");
            return currentLevel;
        }

        Block(BlockReason.AlterDenied, currentLevel, dbName);
        return currentLevel;
    }

    private bool TryRaise(string dbName, int level, IDbConnection connection)
    {
        // Doubling closing brackets keeps the name inside the bracketed identifier, e.g. a]b
        // becomes [a]]b].
        var safeName = dbName.Replace("]", "]]");

        // The ALTER DATABASE waits for an exclusive lock; LOCK_TIMEOUT bounds that wait.
        var sql = "SET LOCK_TIMEOUT 5000;\r\n" +
                  $"BEGIN TRY\r\n    ALTER DATABASE [{safeName}] SET COMPATIBILITY_LEVEL = {level};\r\n" +
                  "END TRY\r\n" +
                  "BEGIN CATCH\r\n    SET LOCK_TIMEOUT -1;\r\n    THROW;\r\nEND CATCH;\r\nSET LOCK_TIMEOUT -1;";

        // sqlError is zero on success; any other value means the ALTER failed, including a lock
        // timeout rethrown by THROW.
        _db.ExecuteNonQuery(connection, sql, out var sqlError);

        if (sqlError == 0)
            return true;

        Logger.Error($"Could not set the compatibility level of [{dbName}] to {level}; SQL error {sqlError}.");
        return false;
    }

    private void Block(BlockReason reason, int currentLevel, string dbName)
    {
        // Once set, ScanningBlocked is never cleared by this class; the message asks for a
        // restart.
        ScanningBlocked = true;
        Logger.Error(
            $"Scanning is paused: the SQL Server compatibility level {currentLevel} of [{dbName}] is below the " +
            $"required {RequiredCompatibilityLevel} and could not be raised automatically ({reason}). " +
            "The web console remains available. Resolve the compatibility level and restart the Prinemex.");
    }

    internal readonly record struct CompatibilityAction(ActionKind Kind, int Target, BlockReason Reason)
    {
        public static CompatibilityAction CreateNoAction() =>
            new(ActionKind.NoAction, 0, BlockReason.None);

        public static CompatibilityAction CreateRaise(int target) =>
            new(ActionKind.Raise, target, BlockReason.None);

        public static CompatibilityAction CreateBlock(BlockReason reason) =>
            new(ActionKind.BlockScanning, 0, reason);

        /// <summary>
        /// Custom text prints the name CompatAction with all three members, e.g. CompatAction {
        /// Kind = Raise, Target = 130, Reason = None }.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder("CompatAction");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append("Kind = ");
            builder.Append(Kind.ToString());
            builder.Append(", Target = ");
            builder.Append(Target.ToString());
            builder.Append(", Reason = ");
            builder.Append(Reason.ToString());
            return true;
        }
    }

    internal enum ActionKind
    {
        NoAction,
        Raise,
        BlockScanning
    }

    internal enum BlockReason
    {
        None,
        EngineTooOld,
        AlterDenied
    }
}
