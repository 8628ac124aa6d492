namespace LS.Models.ActiveDirectory
{
    /// <summary>A BitLocker recovery key the Active Directory scan found stored under a computer account.</summary>
    public class BitLockerRecoveryKey
    {
        public string RecoveryKey { get; set; }
    }
}
