/*
 * Declares one void operation that takes a ScanningAsset and a database connection supplied by the
 * caller.
 */
using System.Data;
using PrineMex.Domain.Scanning;

namespace PrineMex.Mac;

public interface IMacRepository
{
  void SaveMacInfo(ScanningAsset myMac, IDbConnection sqlcon);
}
