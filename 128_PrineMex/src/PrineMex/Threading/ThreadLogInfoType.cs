/*
 * Three thread kinds with explicit values 0, 1 and 2, so numbers cast to or from this enum stay
 * fixed.
 */
namespace PrineMex.Threading;

public enum ThreadLogInfoType
{
  Processthread = 0,
  IpThread = 1,
  ComputerThread = 2
}
