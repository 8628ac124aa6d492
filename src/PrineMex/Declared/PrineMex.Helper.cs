// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Helper;

public partial interface IAdsiScheduleScanning
{
    void ADSISchedule();
    void Continue();
    void Interrupt();
}
