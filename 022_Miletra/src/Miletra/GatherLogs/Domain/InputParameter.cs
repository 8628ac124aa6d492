#region Using Directives

using Miletra.GatherLogs.Enums;

#endregion Using Directives

namespace Miletra.GatherLogs.Domain
{
    internal class InputParameter
    {
        private string _name;
        private string _inputKey;
        private string _description;
        private ScanItem _scanItem;
        private bool _isSetToScan = true;

        internal string Name
        {
            get => _name;
            set => _name = value;
        }

        internal string InputKey
        {
            get => _inputKey;
            set => _inputKey = value;
        }

        internal string Description
        {
            get => _description;
            set => _description = value;
        }

        internal bool IsSetToScan
        {
            get => _isSetToScan;
            set => _isSetToScan = value;
        }

        internal ScanItem ScanItem
        {
            get => _scanItem;
            set => _scanItem = value;
        }
    }
}
