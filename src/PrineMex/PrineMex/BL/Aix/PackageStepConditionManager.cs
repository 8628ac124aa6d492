// The conditions of deployment package steps (tsysPackageStepConditions): the start raises the version value of the
// built-in packages' conditions to this service's version.
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.Helper;

namespace PrineMex.BL.Aix;

public partial class PackageStepConditionManager : PrineMex.IBL.Deployment.IPackageStepConditionManager
{
    /// <summary>The condition with this ConditionID; null when the database has none.</summary>
    public PackageStepCondition GetPackageStepCondition(int conditionId, Miletra.EF.Toolkit.IDbContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var rows = db.ExecuteDataset(((DbContext)context).Database.GetDbConnection(),
            "SELECT ConditionID, Value FROM tsysPackageStepConditions WHERE ConditionID = @ConditionID", db.NewDBParameter("@ConditionID", conditionId)).Rows;
        return rows.Count == 0 ? null : new PackageStepCondition { ConditionID = conditionId, Value = rows[0]["Value"] as string };
    }

    public void UpdatePackageStepConditions(List<PackageStepCondition> packageStepConditions, PrineMex.DL.DatabaseContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var connection = context.Database.GetDbConnection();
        foreach (var condition in packageStepConditions)
            db.ExecuteNonQuery(connection, "UPDATE tsysPackageStepConditions SET Value = @Value WHERE ConditionID = @ConditionID",
                db.NewDBParameter("@Value", condition.Value), db.NewDBParameter("@ConditionID", condition.ConditionID));
    }
}
