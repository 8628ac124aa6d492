using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Database;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.SnmpMibs;

namespace PrineMex.Database;

/// <summary>
/// Holds the inputs for comparing a stored data set with a newly scanned data set.
/// </summary>
public class CompareDataSetsModel
{
    /// <summary>
    /// Section name carried with the comparison inputs.
    /// </summary>
    public string Section { get; set; }
    /// <summary>
    /// RstOriginal holds the stored rows and RstNewScan the freshly scanned rows for the same
    /// Table.
    /// </summary>
    public DataTable RstOriginal { get; set; }
    public DataTable RstNewScan { get; set; }
    public string Table { get; set; }
    public IScanningAsset MyScanningAsset { get; set; }
    public IDbConnection SqlCon { get; set; }
    /// <summary>
    /// KeyColumns identify matching rows across both tables, compared with KeyComparer.
    /// </summary>
    public IList<string> KeyColumns { get; set; }
    public IList<string> IgnoreColumns { get; set; }
    /// <summary>
    /// IgnoreColumns and SaveNoTrackColumns list columns excluded from normal change handling.
    /// </summary>
    public IList<string> SaveNoTrackColumns { get; set; }
    public IEqualityComparer<string> KeyComparer { get; set; }
}
