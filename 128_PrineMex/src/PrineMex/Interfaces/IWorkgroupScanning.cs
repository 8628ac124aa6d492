/*
 * Declares one workgroup scan that callers start and await through the returned Task.
 */
using System.Threading.Tasks;

namespace PrineMex.Interfaces;

public interface IWorkgroupScanning
{
  Task WorkgroupScan();
}
