/*
 * Returns the full text of a JSON file embedded as a resource in this assembly.
 */
using System.IO;
using System.Reflection;

namespace Miletra.Model.User
{
    public static class UserFileLoader
    {
        public static string LoadFile()
        {
            var assembly = Assembly.GetAssembly(typeof(UserFileLoader));

            // The resource name must exactly match the embedded file's full manifest name.
            using var myStream = assembly.GetManifestResourceStream("Miletra.Model.User.Content.json");
            using var myReader = new StreamReader(myStream);
            return myReader.ReadToEnd();
        }
    }
}
