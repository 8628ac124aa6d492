// Keeps the database password out of plain text: protects the connectionStrings section of web.config.
using System.Web.Configuration;

namespace LS
{
    public static class PasswordChanger
    {
        public static void EncryptConnectionString()
        {
            var config = WebConfigurationManager.OpenWebConfiguration("~");
            var section = config.GetSection("connectionStrings");
            if (section == null || section.SectionInformation.IsProtected) return;
            section.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
            config.Save();
        }
    }
}
