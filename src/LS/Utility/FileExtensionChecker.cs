using System;
using System.IO;

namespace LS.Utility
{
    public static class FileExtensionChecker
    {
        /// <summary>Accepts a file name ending in .csv (any case); any other throws a CustomException telling so.</summary>
        public static bool CheckCsv(string fileName)
        {
            if (!string.Equals(Path.GetExtension(fileName ?? ""), ".csv", StringComparison.OrdinalIgnoreCase))
                throw new Exceptions.CustomException("Only .csv files!");
            return true;
        }
    }
}
