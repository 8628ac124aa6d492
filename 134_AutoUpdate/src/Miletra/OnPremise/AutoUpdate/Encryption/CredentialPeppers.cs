namespace Miletra.OnPremise.AutoUpdate.Encryption
{
    internal static class CredentialPeppers
    {
        public static byte[] ForVersion(int encryptionVersion)
        {
            object[] args = new object[] { encryptionVersion };
            return (byte[])ResourceLoader.GetInvoker().Invoke(ResourceLoader.GetResourceStream(), "RfE<aqYU'<", args);
        }
    }
}
