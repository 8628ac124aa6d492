#region Using Directives

#endregion Using Directives

namespace Miletra.GatherLogs.Domain
{
    internal class LogFileResult
    {
        private string _fileName;
        private string _folder;
        private string _data;
        internal LogFileResult(string fileName, string folder, string data)
        {
            FileName = fileName;
            Folder = folder;
            Data = data;
        }

        internal string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        internal string Folder
        {
            get => _folder;
            set => _folder = value;
        }

        internal string Data
        {
            get => _data;
            set => _data = value;
        }
    }
}
